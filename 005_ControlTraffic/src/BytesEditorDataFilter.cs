using System;
using System.Globalization;
using Infragistics.Win;
using ValteMex.Common.Utility;

namespace ControlTraffic
{
    /// <summary>
    /// Shows a byte count (under SNMP, a rate in bits per second) in Units, or under AutoScale in
    /// the largest unit of the same kind, bits or bytes, that keeps the number at 1 or more. A
    /// kilobit is 1000 bits, a kilobyte 1024 bytes; a rate's unit ends in "ps".
    /// </summary>
    public class BytesEditorDataFilter : IEditorDataFilter
    {
        #region Fields
        // Bits in one unit, by UnitType value.
        private static readonly double[] BitsPerUnit = { 8, 1e3, 8 * 1024.0, 1e6, 8 * 1048576.0, 1e9, 8 * 1073741824.0, 1 };
        private static readonly string[] Suffixes = { "B", "Kb", "KB", "Mb", "MB", "Gb", "GB", "b" };
        private static readonly UnitType[] BitUnits = { UnitType.Bits, UnitType.Kilobits, UnitType.Megabits, UnitType.Gigabits };
        private static readonly UnitType[] ByteUnits = { UnitType.Bytes, UnitType.Kilobytes, UnitType.Megabytes, UnitType.Gigabytes };
        private UnitType _units;
        #endregion

        public BytesEditorDataFilter(UnitType units)
        {
            _units = units;
        }

        public event EventHandler UnitsChanged;

        public UnitType Units
        {
            get { return _units; }
            set
            {
                if (_units != value)
                {
                    _units = value;
                    UnitsChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool AutoScale { get; set; }

        public MeasurementType MeasurementType { get; set; }

        public string Convert(long value)
        {
            double bits = MeasurementType == MeasurementType.SNMP ? value : value * 8.0;
            UnitType unit = _units;
            if (AutoScale)
            {
                UnitType[] scale = Array.IndexOf(BitUnits, _units) >= 0 ? BitUnits : ByteUnits;
                unit = scale[0];
                foreach (UnitType larger in scale)
                {
                    if (Math.Abs(bits) >= BitsPerUnit[(int)larger])
                    {
                        unit = larger;
                    }
                }
            }
            return string.Format(CultureInfo.CurrentCulture, "{0:#,0.##} {1}{2}", bits / BitsPerUnit[(int)unit], Suffixes[(int)unit],
                MeasurementType == MeasurementType.SNMP ? "ps" : string.Empty);
        }

        public object Convert(EditorDataFilterConvertArgs conversionArgs)
        {
            conversionArgs.Handled = conversionArgs.Direction == ConversionDirection.OwnerToEditor && conversionArgs.Value != null && !(conversionArgs.Value is DBNull);
            return conversionArgs.Handled ? Convert(System.Convert.ToInt64(conversionArgs.Value)) : null;
        }
    }
}
