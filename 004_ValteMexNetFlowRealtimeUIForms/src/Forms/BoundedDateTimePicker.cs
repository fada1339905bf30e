using System;
using System.Windows.Forms;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// A DateTimePicker that stays between MinDate and MaxDate when it is spun or typed past them,
    /// as the Windows control does; Mono's control throws there. The bounds are kept here, and the
    /// base control keeps its whole range.
    /// </summary>
    public class BoundedDateTimePicker : DateTimePicker
    {
        private DateTime _minDate = MinimumDateTime;
        private DateTime _maxDate = MaximumDateTime;

        public new DateTime MinDate
        {
            get { return _minDate; }
            set
            {
                _minDate = value;
                if (Value < value)
                    Value = value;
            }
        }

        public new DateTime MaxDate
        {
            get { return _maxDate; }
            set
            {
                _maxDate = value;
                if (Value > value)
                    Value = value;
            }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            if (Value < _minDate)
                Value = _minDate;
            else if (Value > _maxDate)
                Value = _maxDate;
            else
                base.OnValueChanged(e);
        }
    }
}
