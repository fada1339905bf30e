/*
 * Declares a view that shows one table in a chart and another in a grid, with per-column display
 * filters, switchable data binding, and chart export to images or files.
 */
using System.Data;
using System.Drawing;
using ValteMex.Common.Utility;
using System.Drawing.Imaging;
using Infragistics.UltraChart.Shared.Styles;
using System.Collections.Generic;

namespace ControlTraffic
{
    public interface ITrafficControlView
    {
        string Title { get; set; }

        bool Focused { get; }

        string UnitColumn { get; set; }

        UnitType UnitDisplay { get; set; }

        void ClearDisplayFilters();

        void RemoveDisplayFilter(string columnName);

        /// <summary>
        /// Each filter is keyed by column name, and RemoveDisplayFilter takes the same name.
        /// </summary>
        void SetDisplayFilter(string columnName, IDisplayDataFilter filter);

        /// <summary>
        /// Pair each call with ResumeDataBinding.
        /// </summary>
        void SuspendDataBinding();

        void ResumeDataBinding();

        void Clear();

        void SetData(DataTable chartData, DataTable gridData);

        void DoCopy();

        Image GetChartImage(Size size);

        void SaveChartImage(string path, ImageFormat format);

        void SaveChartImage(string filePath, RenderingType renderingType);

        IEnumerable<RowItem> GetGridEnumerator();
    }
}
