/*
 * A WPF user control that wraps a text box (Textfield) with up and down arrow labels, steps its
 * value and reports changes through two events. Mode flags decide which typed characters are
 * accepted, how the getters parse the text and how large each arrow step is. GetInt, GetDecimal
 * and Percentage parse Textfield.Text on every read. They write "0" back when the field is empty
 * in their mode and return 0 when parsing fails. The arrow handlers, the Enter key and SetText all
 * rewrite the text and raise OnFullNumericChanged in integer mode; only the arrows raise
 * OnDoubleNumericChanged in the other modes.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomNumericSlider.xaml
    /// </summary>
    public partial class CustomNumericSlider : UserControl
    {
        private bool _isDouble = false;
        private bool _isNumeric = false;
        private bool _isFullNumeric = false;
        private bool _isText = false;
        private bool _isPercentage = false;

        /// <summary>
        /// IsTextAllowed rejects input when this finds any character other than a digit, comma or
        /// minus, so "12,5" passes and "1.5" does not.
        /// </summary>
        private static readonly Regex _regexNumeric = new Regex("[^0-9,-]+"); //regex that matches disallowed numeric text
        /// <summary>
        /// The whole input must be ASCII letters, so an empty string or "ab1" fails.
        /// </summary>
        private static readonly Regex _regexText = new Regex("^[a-zA-Z]+$"); //regex that matches allowed text

        public event NumericSliderChanged OnFullNumericChanged;
        public event NumericSliderChangedDouble OnDoubleNumericChanged;

        public string Text
        {
            get { return Textfield.Text; }
            set { Textfield.Text = value; }
        }

        public bool IsDouble
        {
            get { return _isDouble; }
            set { _isDouble = value; }
        }

        public bool IsNumeric
        {
            get { return _isNumeric; }
            set { _isNumeric = value; }
        }

        public bool IsFullNumeric
        {
            get { return _isFullNumeric; }
            set { _isFullNumeric = value; }
        }

        public bool IsText
        {
            get { return _isText; }
            set { _isText = value; }
        }

        /// <summary>
        /// Reading this can change the text: an empty field in full-numeric mode becomes "0".
        /// Outside that mode it returns 0, and unparsable or overflowing text such as "1,5" is
        /// logged to the console and yields 0.
        /// </summary>
        public int GetInt
        {
            get {
                try
                {
                    if (!IsFullNumeric) return 0;
                    if (Textfield.Text.Length == 0 && IsFullNumeric)
                    {
                        Textfield.Text = "0";
                        return 0;
                    }
                    return int.Parse(Textfield.Text);
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    return 0;
                }
            }
        }

        /// <summary>
        /// Reads text when IsNumeric or IsDouble is set. Only IsNumeric turns an empty field into
        /// "0"; with IsDouble alone, an empty field makes decimal.Parse throw and the catch returns
        /// 0.
        /// </summary>
        public decimal GetDecimal
        {
            get
            {
                
                try
                {
                    if (!IsNumeric && !IsDouble) return 0;
                    if (Textfield.Text.Length == 0 && IsNumeric)
                    {
                        Textfield.Text = "0";
                        return 0;
                    }
                    return decimal.Parse(Textfield.Text);
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    return 0;
                }
               
            }
        }
        /// <summary>
        /// When true, the down arrow stops at 0 in full-numeric and decimal modes.
        /// </summary>
        public bool NonMinus { get; set; }

        /// <summary>
        /// Scales the typed value to a fraction, so text "15" gives 0.15; an empty field is set to
        /// "0".
        /// </summary>
        public decimal Percentage
        {
            get
            {
                try
                {
                    if (!IsPercentage) return 0;
                    if (Textfield.Text.Length == 0 && IsPercentage)
                    {
                        Textfield.Text = "0";
                        return 0;
                    }
                    return decimal.Parse(Textfield.Text) / 100;
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    return 0;
                }

            }
        }

        public bool IsPercentage
        {
            get
            {
                return _isPercentage;
            }
            set
            {
                _isPercentage = value;
            }
        }

        /// <summary>
        /// IsNumeric is checked before IsText. With neither flag set, any text is accepted, and
        /// IsFullNumeric or IsPercentage alone do not restrict typing.
        /// </summary>
        private bool IsTextAllowed(string text) //Textfield-Eingabe nur für bestimmte Zeichen freigeben je nach Setting
        {
            if (IsNumeric)
            {
                return !_regexNumeric.IsMatch(text);
            }
            else if (IsText)
            {
               return _regexText.IsMatch(text);
            }
            return true;
        }

        public CustomNumericSlider()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this shared settings object.
            DataContext = Globals.auftragSettings;
            Textfield.KeyUp += Textfield_KeyUp;
        }

        private void Textfield_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {

                // Enter passes the current integer as both the new and old value, with Bigger set
                // to true.
                OnFullNumericChanged?.Invoke(this, new NewValue(GetInt, GetInt, true));
            }
        }
        /// <summary>
        /// Rejected text leaves the field untouched and raises no event; accepted text reports old
        /// equal to new, with Bigger false.
        /// </summary>
        public void SetText(string txt)
        {
            if (!IsTextAllowed(txt))
            {
                return;
            }
            Text = txt;
  
            OnFullNumericChanged?.Invoke(this, new NewValue(GetInt, GetInt, false));
        }

        public class NewValueDouble
        {
            public NewValueDouble(double vals)
            {
                NewVal = vals;
            }

            public double NewVal { get; set; }

        }

        public class NewValue
        {
            public NewValue(int vals, int old, bool bigger)
            {
                NewVal = vals;
                OldVal = old;
                Bigger = bigger;
            }

            public int NewVal { get; set; }
            public int OldVal { get; set; }
            public bool Bigger { get; set; }
            
        }
        public delegate void NumericSliderChanged(object sender, NewValue e);

        public delegate void NumericSliderChangedDouble(object sender, NewValueDouble e);

        private void Textfield_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!IsTextAllowed(e.Text))
            {
                e.Handled = true;
            }
        }

        private void ArrowUp_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Label)sender).Opacity = 0.4;
        }

        private void ArrowUp_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Label)sender).Opacity = 1;
        }

        /// <summary>
        /// Several flags can add to the step. Percentage mode adds 0.10 and raises no event.
        /// Full-numeric mode adds 1 to the integer and returns early, which discards the decimal
        /// result. With IsNumeric alone, both the 1.00 and 0.20 additions apply, so "2" becomes
        /// 3.20.
        /// </summary>
        private void ArrowUp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            decimal current = GetDecimal;
            if (IsPercentage)
            {
                current = current + 0.10m;
            }
            if (IsNumeric && !IsPercentage)
            {
                current = current + 1.00m;
            }
            if (_isFullNumeric)
            {
                Text = (GetInt + 1).ToString();
                // Text already holds the incremented value, so GetInt returns the new number and
                // GetInt - 1 the previous one.
                OnFullNumericChanged?.Invoke(this, new NewValue(GetInt, GetInt - 1, true));  
                return;
            }
            else if (!_isFullNumeric && !IsPercentage)
            {
                current = current + 0.20m;
                OnDoubleNumericChanged?.Invoke(this, new NewValueDouble(System.Convert.ToDouble(current)));
            }

            Text = current.ToString();
        }

        /// <summary>
        /// Handles the down arrow in the same way as ArrowUp_MouseDown, with subtractions: 0.10 in
        /// percentage mode, and 1.00 plus 0.10 with IsNumeric alone.
        /// </summary>
        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {
            decimal current = GetDecimal;
            if (IsPercentage)
            {
                current = current - 0.10m;
            }
            if (IsNumeric && !IsPercentage)
            {
                current = current - 1.00m;
            }
            if (_isFullNumeric)
            {
                Text = (GetInt - 1).ToString();
               

                // GetInt already reads the decremented text here. Starting from "1", the text
                // becomes "0", 0 - 1 < 0 holds, the text is set to "0", and the event carries new
                // 0 and old 1.
                if (NonMinus)
                {
                    if (GetInt - 1 < 0)
                    {
                        Text = "0";
                        OnFullNumericChanged?.Invoke(this, new NewValue(0, GetInt + 1, false)); 
                        return;
                    }
                    else
                    {
                        OnFullNumericChanged?.Invoke(this, new NewValue(GetInt, GetInt + 1, false));
                        return;
                    }
           
                }
                else
                {
                    OnFullNumericChanged?.Invoke(this, new NewValue(GetInt, GetInt + 1, false));
                }
                return;
            }
            else if (!_isFullNumeric && !IsPercentage)
            {
                // With NonMinus set, IsNumeric text "1" drops by 1.10 to -0.10 and is clamped to
                // 0.
                current = current - 0.10m;

                if (NonMinus)
                {
                    if (current < 0)
                    {
                        current = 0;
                    }
                }

                // Only this branch raises the double event; percentage steps change the text
                // silently.
                OnDoubleNumericChanged?.Invoke(this, new NewValueDouble(System.Convert.ToDouble(current)));
            }

            Text = current.ToString();
        }
    }
}
