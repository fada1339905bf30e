// Stand-in for Infragistics.Win: appearances, value lists, the text editor with its data filter, and shared enums.
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// A plain bag of the display properties set on a control part; the controls show its Image.
    /// </summary>
    public class Appearance
    {

        public object Image { get; set; }
        public Image ImageBackground { get; set; }
        public ImageBackgroundStyle ImageBackgroundStyle { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign TextVAlign { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public FontData FontData { get; } = new FontData();

        public string TextHAlignAsString
        {
            get { return TextHAlign.ToString(); }
            set { TextHAlign = (HAlign)System.Enum.Parse(typeof(HAlign), value); }
        }

        internal static Image ImageOf(Appearance appearance)
        {
            // Only an Image object shows here. Infragistics also accepts an index or key into an
            // image list as Appearance.Image, and in this stub that gives no picture.
            return appearance == null ? null : appearance.Image as Image;
        }

        internal static ContentAlignment Align(HAlign align)
        {
            switch (align)
            {
                case HAlign.Center: return ContentAlignment.MiddleCenter;
                case HAlign.Right: return ContentAlignment.MiddleRight;
                default: return ContentAlignment.MiddleLeft;
            }
        }
    }

    public class FontData
    {
        public string Name { get; set; }
    }

    public class ValueList
    {

        public ValueList(int key) { }

        /// <summary>
        /// This is a plain List here, without the Add(dataValue, displayText) overload of the
        /// Infragistics value list items collection, so items must be added as ValueListItem
        /// objects.
        /// </summary>
        public List<ValueListItem> ValueListItems { get; } = new List<ValueListItem>();
    }

    public class ValueListItem
    {
        public object DataValue { get; set; }
        public string DisplayText { get; set; }

        public override string ToString()
        {
            return DisplayText ?? System.Convert.ToString(DataValue);
        }
    }

    public abstract class EmbeddableEditorBase
    {
        /// <summary>
        /// The text shown for a value; context is the owner's object, such as a grid cell.
        /// </summary>
        internal abstract string GetText(object value, object context);
    }

    /// <summary>
    /// Shows values as text, passing each through its DataFilter first.
    /// </summary>
    public class EditorWithText : EmbeddableEditorBase
    {
        public IEditorDataFilter DataFilter { get; set; }

        internal override string GetText(object value, object context)
        {
            if (DataFilter != null)
            {
                var args = new EditorDataFilterConvertArgs(value, ConversionDirection.OwnerToEditor, context);
                object result = DataFilter.Convert(args);
                if (args.Handled)
                {
                    return System.Convert.ToString(result);
                }
            }
            return System.Convert.ToString(value);
        }
    }

    public interface IEditorDataFilter
    {
        object Convert(EditorDataFilterConvertArgs conversionArgs);
    }

    public class EditorDataFilterConvertArgs
    {
        public EditorDataFilterConvertArgs(object value, ConversionDirection direction, object context)
        {
            Value = value;
            Direction = direction;
            Context = context;
        }

        public object Value { get; }
        public ConversionDirection Direction { get; }
        public object Context { get; }
        public bool Handled { get; set; }
    }

    public enum ConversionDirection { OwnerToEditor }
    public enum DefaultableBoolean { Default, True, False }
    public enum HAlign { Default, Left, Center, Right }
    public enum VAlign { Default, Middle }
    public enum ImageBackgroundStyle { Stretched }
    public enum GradientStyle { Vertical, HorizontalBottomUp }
    public enum TextTrimming { EllipsisCharacter }
    public enum UIElementBorderStyle { None, Solid, Inset, Dotted }
    public enum UIElementButtonStyle { WindowsXP }
    public enum HeaderStyle { WindowsXPCommand }
    public enum ButtonDisplayStyle { OnRight }
    public enum ToolTipImage { Default }
    public enum ToolTipDisplayStyle { WindowsXP }
}
