/*
 * Event data that carries the current column labels and a list, empty at first and new for each
 * instance, that handlers fill with replacement labels.
 */
using System;
using System.Collections.Generic;

namespace ControlTraffic
{
    public class GetColumnLabelsEventArgs : EventArgs
    {
        private string[] _currentLabels;
        public string[] CurrentLabels { get { return _currentLabels; } }
        public List<string> NewLabels { get { return _newLabels; } }
        private List<string> _newLabels = new List<string>(); 

        internal GetColumnLabelsEventArgs(string[] currentLabels)
        {
            _currentLabels = currentLabels;
        }
    }

}
