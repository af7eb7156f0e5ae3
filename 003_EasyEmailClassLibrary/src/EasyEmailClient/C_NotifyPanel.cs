/*
 * Small fixed-size badge control that shows an integer counter as text on a coloured background.
 * Setting NumericValue stores the value and redraws the badge: its text, visibility and background
 * colour come from the value together with HideIfZero, NumLimit, EmptyColor and WarningColor.
 * Setting Color also chooses black or white text for contrast. Changes to the limit or to the
 * colours show only at the next NumericValue assignment.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace EasyEmailClient
{
    public partial class C_NotifyPanel : UserControl
    {

        int _numericValue;  //хранимое значение
        private Color _color = Color.Empty; //цвет окраски
        private Color _warningColor = Color.Empty; //цвет окраски при больших значениях
        private Color _emptyColor = Color.Empty; //цвет окраски при нулевых значениях
        private bool _hideIfZero = true; //скрывать когда ноль
        private int _numLimit = 1000; //предел чисел для отображения

        public C_NotifyPanel()
        {
            InitializeComponent();
            // The label shows a blank until NumericValue is first set.
            NotifyText = " ";
        }

        [DefaultValue(true)]
        [Browsable(true)]
        public bool HideIfZero
        {
            get { return _hideIfZero; }
            set { _hideIfZero = value; }
        }

        [DefaultValue(1000)]
        [Browsable(true)]
        public int NumLimit
        {
            get { return _numLimit; }
            set { _numLimit = value; }
        }

        /// <summary>
        /// Устанавливает численное значение, отображает его и устанавливает цвет
        /// </summary>
        [DefaultValue(0)]
        [Browsable(true)]
        public int NumericValue
        {
            get { return _numericValue; }
            set
            {
                _numericValue = value;
                ShowNumericValue();
            }
        }

        /// <summary>
        /// Отображает численное значение и устанавливает цвет
        /// </summary>
        private void ShowNumericValue()
        {
            // Later assignments override earlier ones, which sets the precedence. With NumLimit
            // 1000, 999 shows "999", 1000 to 9999 show "M", 10000 and up show "H", and any
            // negative value shows "E".
            NotifyText = _numericValue.ToString();
            if (_hideIfZero) //скрывать при нулевом значении
            {
                // When hidden at zero, the text is still "0". The blank text is used only when
                // HideIfZero is false.
                if (_numericValue == 0) this.Visible = false;
                else
                    this.Visible = true;
            }
            else //при нулевом значении показать пробел
            {
                if (_numericValue == 0) NotifyText = " ";
            }
            // Any nonzero value, negative ones included, uses WarningColor, and zero uses
            // EmptyColor.
            if (_numericValue == 0) Color = EmptyColor;
            else
                Color = WarningColor;
            if (_numericValue >= _numLimit)
            {
                //визуализация больших чисел
                if (_numericValue < _numLimit*10)
                {
                    NotifyText = "M";
                }
                else
                {
                    NotifyText = "H";
                }
            }
            if (_numericValue < 0) NotifyText = "E"; // error
        }

        /// <summary>
        /// Текст который будет отображаться в виджете
        /// </summary>
        [DefaultValue("-")]
        [Browsable(true)]
        public string NotifyText
        {
            get
            {
                return labelNotifyText.Text;
            }
            set
            {
                labelNotifyText.Text = value;
            }
        }

        /// <summary>
        /// Перевернуть цвет
        /// </summary>
        private Color InvertMeAColour(Color ColourToInvert)
        {
            // The ~ operator flips each channel, so R 30 becomes 225, and FromArgb with three
            // arguments makes the result fully opaque.
            return Color.FromArgb((byte)~ColourToInvert.R, (byte)~ColourToInvert.G, (byte)~ColourToInvert.B);
        }

        private Color BWColor(Color color)
        {
            // Text turns black if any channel is above 200, for example pure red (255,0,0), and
            // white otherwise. Color.Empty has all channels at 0, so it gets white text.
            if (color.R > 200 | color.G > 200 | color.B > 200) return Color.Black;
            return Color.White;
        }

        /// <summary>
        /// Цвет окраски при больших значениях
        /// </summary>
        [DefaultValue(typeof(Color), "Color.Empty")]
        [Browsable(true)]
        public Color WarningColor
        {
            get
            {
                return _warningColor;
            }
            set
            {
                _warningColor = value;
            }
        }
        /// <summary>
        /// Цвет окраски при нулевых значениях
        /// </summary>
        [DefaultValue(typeof(Color), "Color.Empty")]
        [Browsable(true)]
        public Color EmptyColor
        {
            get
            {
                return _emptyColor;
            }
            set
            {
                _emptyColor = value;
            }
        }

        /// <summary>
        /// Цвет окраски
        /// </summary>
        [DefaultValue(typeof(Color), "Color.Empty")]
        [Browsable(true)]
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                // An exception from applying the colours is swallowed, so _color keeps the new
                // value even if BackColor was not updated.
                try
                {
                    _color = value;
                    this.BackColor = _color;
                    this.ForeColor = BWColor(_color);
                    labelNotifyText.ForeColor = this.ForeColor;
                }
                catch { }
            }
        }

        private void labelNotifyText_MouseClick(object sender, MouseEventArgs e)
        {
            // The click puts a reference to this panel in the label's Tag, so code that gets the
            // label as sender can reach the panel.
            labelNotifyText.Tag = this; //переопределение тега для управления родительским окном

        }

    }
}
