// Stand-in for the Infragistics numeric editor (Infragistics.Win.UltraWinEditors), on a TextBox that keeps a whole number in range.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraWinEditorMaskedControlBase : TextBox
    {
    }

    /// <summary>
    /// Text that parses to a whole number between MinValue and MaxValue becomes the Value; Up and
    /// Down step it by one, and leaving the editor shows the Value again.
    /// </summary>
    public class UltraNumericEditor : UltraWinEditorMaskedControlBase, ISupportInitialize
    {
        private object _value = 0;
        private bool _showing;

        public UltraNumericEditor()
        {
            TextAlign = HorizontalAlignment.Right;
            Text = "0";
        }

        public event EventHandler ValueChanged;

        public bool AlwaysInEditMode { get; set; }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        /// <summary>
        /// PromptChar is stored but never shown in this stub, unlike the Infragistics editor, which
        /// fills empty mask positions with it.
        /// </summary>
        public char PromptChar { get; set; }
        /// <summary>
        /// SpinButtonDisplayStyle draws no buttons in this stub, unlike Infragistics, which shows
        /// spin buttons according to it; here only the Up and Down keys step the value.
        /// </summary>
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }

        [Bindable(true)]
        public object Value
        {
            get { return _value; }
            set
            {
                bool changed = !Equals(_value, value);
                _value = value;
                _showing = true;
                Text = Convert.ToString(value);
                _showing = false;
                if (changed && ValueChanged != null)
                {
                    ValueChanged(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            int number;
            if (!_showing && int.TryParse(Text, out number) && InRange(number) && !Equals(_value, number))
            {
                _value = number;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            int step = e.KeyCode == Keys.Up ? 1 : e.KeyCode == Keys.Down ? -1 : 0;
            if (step != 0 && _value != null && InRange(Convert.ToDecimal(_value) + step))
            {
                Value = Convert.ToInt32(_value) + step;
                e.Handled = true;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            _showing = true;
            Text = Convert.ToString(_value);
            _showing = false;
        }

        private bool InRange(decimal number)
        {
            return (MinValue == null || number >= Convert.ToDecimal(MinValue)) &&
                   (MaxValue == null || number <= Convert.ToDecimal(MaxValue));
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
