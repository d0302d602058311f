/*
 * Wraps a TextBox, a date picker and hour/minute sliders into one input field. Mode flags
 * (numeric, whole-number, percentage, text, mail, phone, date, date-time, multiline) decide how
 * the Text property reads, writes and reformats the value. Programmatic writes go through the Text
 * setter, which clears haschangedManually, while the key and preview-text handlers set it; the
 * control's own OnTextInput handler therefore refreshes the autocomplete list and inline
 * suggestion only after user typing. Numeric modes reformat on Return or Tab, or on every key with
 * SendImmediate, and then raise OnTextInput. SetHeight is captured on a visibility change while
 * still zero and is the base height the control grows from while the list shows.
 */
using ExtensionMethods;

using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomTextField.xaml
    /// </summary>
    ///
    public partial class CustomTextField : UserControl
    {
        /// <summary>
        /// normalCol is captured here, before any XAML property setter can turn the border red,
        /// because IsError and IsCorrect restore the border to it. The control subscribes to its
        /// own OnTextInput, so every raise of that event also runs CustomTextField_OnTextInput.
        /// </summary>
        public CustomTextField()
        {
            InitializeComponent();

            this.IsVisibleChanged += CustomTextField_IsVisibleChanged;
            Textfield.ToolTipClosing += Textfield_ToolTipClosing;
            normalCol = Textfield.BorderBrush;
            DatePicker.Visibility = Visibility.Collapsed;
            TimePicker.Visibility = Visibility.Collapsed;
            DatePicker.SelectedDateChanged += DatePicker_SelectedDateChanged;
            hour.OnFullNumericChanged += Hour_OnFullNumericChanged;
            minute.OnFullNumericChanged += Minute_OnFullNumericChanged;

            autocomplete.SelectionChanged += Autocomplete_SelectionChanged;
            this.LostFocus += CustomTextField_LostFocus;
            OnTextInput += CustomTextField_OnTextInput;
        }
        /// <summary>
        /// Raised by the Text setter, the key handlers and text input. InputText is often empty,
        /// and ManuelleEingabe is true only when raised from Textfield_KeyDown, so subscribers
        /// should read Text rather than rely on the payload.
        /// </summary>
        public event StatusUpdateHandler OnTextInput;
        public class TextInput
        {
            public TextInput(string nt, bool manu = false)
            {
                InputText = nt;
                ManuelleEingabe = manu;
            }
            public string InputText { get; set; }
            public bool ManuelleEingabe { get; set; }
        }
        public delegate void StatusUpdateHandler(object sender, TextInput e);



        /// <summary>
        /// OnDatumChanged carries the picked date as dd.MM.yyyy; OnDatumZeit carries date plus
        /// hour:minute whenever either slider raises OnFullNumericChanged while a date is selected.
        /// </summary>
        public event DatumUpdateHandler OnDatumChanged;
        public event DatumZeitUpdateHandler OnDatumZeit;

        public delegate void DatumUpdateHandler(object sender, TextInput e);
        public delegate void DatumZeitUpdateHandler(object sender, TextInput e);

        /// <summary>
        /// Builds "dd.MM.yyyy H:M" from the picker and both sliders' integer values without zero
        /// padding, so hour 9 and minute 5 end in "9:5". Nothing is raised until a date is picked.
        /// </summary>
        private void Minute_OnFullNumericChanged(object sender, CustomNumericSlider.NewValue e)
        {
            if (DatePicker.SelectedDate == null) return;
            // The selected date is turned into a string, parsed back and rewritten in the fixed
            // dd.MM.yyyy form.
            string d = DateTime.Parse(DatePicker.SelectedDate.ToString()).ToString("dd.MM.yyyy") + " ";
            d += hour.GetInt.ToString() + ":" + minute.GetInt.ToString();
            OnDatumZeit?.Invoke(this, new TextInput(d));
        }

        /// <summary>
        /// Same composition as the minute handler, so either slider produces an identical payload.
        /// </summary>
        private void Hour_OnFullNumericChanged(object sender, CustomNumericSlider.NewValue e)
        {
            if (DatePicker.SelectedDate == null) return;
            string d = DateTime.Parse(DatePicker.SelectedDate.ToString()).ToString("dd.MM.yyyy") + " ";
            d += hour.GetInt.ToString() + ":" + minute.GetInt.ToString();
            OnDatumZeit?.Invoke(this, new TextInput(d));
        }

        /// <summary>
        /// An explicit Height wins, otherwise ActualHeight, since an unset WPF Height is NaN and
        /// NaN &gt; 0 is false. Autocomplete growth, LostFocus and the preview key handler all size
        /// the control relative to this value.
        /// </summary>
        private void CustomTextField_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (SetHeight == 0)
            {
                SetHeight = this.Height > 0 ? this.Height : this.ActualHeight;
            }
            if (IsMultiline)
            {


                // Multiline fields hand the larger of Height and ActualHeight to ActHeight, whose
                // setter sizes the inner TextBox; a NaN Height again falls back to ActualHeight.
                ActHeight = this.Height > this.ActualHeight ? this.Height : this.ActualHeight;
                this.InvalidateVisual();
            }
        }

        private TextAlignment _textAlign = TextAlignment.Right;
        /// <summary>
        /// The getter reads the inner TextBox directly, so a later IsMultiline assignment, which
        /// also sets TextAlignment, changes what this returns.
        /// </summary>
        public TextAlignment TextAlign
        {
            get { return Textfield.TextAlignment; }
            set
            {
                Textfield.TextAlignment = value;
                _textAlign = value;
            }
        }
        private bool _descriptionBold = false;
        public bool DescriptionBold
        {
            get { return _descriptionBold; }
            set
            {
                descr.IsBold = value;
                _descriptionBold = value;
            }
        }

        private string _description = "";
        /// <summary>
        /// The label is collapsed for an empty string so it takes no layout space; the value must
        /// not be null because its Length is read.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                if (_description.Length > 0)
                {
                    descr.Visibility = Visibility.Visible;
                }
                else
                {
                    descr.Visibility = Visibility.Collapsed;
                }
                descr.Text = _description;
            }
        }
        private string _einheit = "";
        /// <summary>
        /// Same show-or-collapse rule as Description, applied to the unit label.
        /// </summary>
        public string Einheit
        {
            get { return _einheit; }
            set
            {
                _einheit = value;
                if (_einheit.Length > 0)
                {
                    einheit.Visibility = Visibility.Visible;
                }
                else
                {
                    einheit.Visibility = Visibility.Collapsed;
                }
                einheit.Text = _einheit;
            }
        }
        /// <summary>
        /// Reading this has side effects: it sets IsError to the result, and through the Text
        /// getter an empty numeric box is filled with "0", so such a field never reports empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                bool er = Text.Length <= 0;
                IsError = er;
                return er;
            }
        }


        public string Maske { get; set; }

        private Brush normalCol;
        private bool _isError = false;
        /// <summary>
        /// Red border while true; false restores the brush captured in the constructor. IsCorrect
        /// writes the same border with the opposite sense, so whichever was assigned last decides
        /// the colour.
        /// </summary>
        public bool IsError
        {
            get { return _isError; }
            set
            {
                if (value == true)
                {
                    this.Textfield.BorderBrush = new SolidColorBrush(Colors.Red);
                }
                else
                {
                    this.Textfield.BorderBrush = normalCol;
                }
                _isError = value;
            }
        }
        /// <summary>
        /// Write-only. It closes any open tooltip and opens a new one with the text at once.
        /// Textfield_ToolTipClosing then removes it, so each assignment shows the message once
        /// rather than on every hover.
        /// </summary>
        public string ShowTooltip
        {
            set
            {
                if (Textfield.ToolTip is ToolTip tp) tp.IsOpen = false;
                Textfield.ToolTip = new ToolTip()
                {
                    Content = value,
                    IsOpen = true
                };
            }
        }

        private void Textfield_ToolTipClosing(object sender, ToolTipEventArgs e)
        {
            Textfield.ToolTip = null;
        }

        /// <summary>
        /// Holds the value exactly as assigned: true means correct despite the field name, and
        /// false paints the border red like IsError = true.
        /// </summary>
        private bool _notCorrect = false;
        /// <summary>
        /// Setzt den Rand rot, wenn der Wert false ist
        /// </summary>
        public bool IsCorrect
        {
            get { return _notCorrect; }
            set
            {
                if (value == false)
                {
                    this.Textfield.BorderBrush = new SolidColorBrush(Colors.Red);
                }
                else
                {
                    this.Textfield.BorderBrush = normalCol;
                }
                _notCorrect = value;
            }
        }
        /// <summary>
        /// Base height for the autocomplete resize; 0 means not yet captured.
        /// </summary>
        private double SetHeight = 0;
        private double _actHeight = 0;
        /// <summary>
        /// The getter returns the rendered ActualHeight, not the stored value. The setter resizes
        /// the inner TextBox only for multiline fields and positive heights.
        /// </summary>
        public double ActHeight
        {
            get { return this.ActualHeight; }
            set
            {
                _actHeight = value;
                if (_isMultiline && _actHeight > 0)
                {
                    Textfield.Height = _actHeight;
                }
            }
        }
        private bool _isMultiline = false;
        /// <summary>
        /// Switching to single line resets the box to 35 high and right-aligned but leaves
        /// AcceptsReturn, wrapping and scrollbars from an earlier true. ReloadComponent re-runs
        /// this setter to reapply the layout.
        /// </summary>
        public bool IsMultiline
        {
            get { return _isMultiline; }
            set
            {
                if (value == false)
                {
                    Textfield.Height = 35;
                    Textfield.TextAlignment = TextAlignment.Right;
                }
                else
                {
                    this.InvalidateVisual();
                    Textfield.AcceptsReturn = true;

                    Textfield.TextWrapping = TextWrapping.Wrap;
                    Textfield.Margin = new Thickness(0, 0, 0, 2);
                    Textfield.TextAlignment = TextAlignment.Left;
                    Textfield.VerticalAlignment = VerticalAlignment.Stretch;
                    Textfield.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                }
                _isMultiline = value;
            }
        }
        private bool _telefon = false;
        /// <summary>
        /// Only changes how the Text getter formats the value; typed input is not filtered for it.
        /// </summary>
        public bool IsTelefon
        {
            get { return _telefon; }
            set
            {
                _telefon = value;
            }
        }
        private bool _mail = false;
        /// <summary>
        /// Mail text is checked for an @ and a dot in both the Text getter and setter.
        /// </summary>
        public bool IsMail
        {
            get { return _mail; }
            set
            {
                _mail = value;
            }
        }

        private bool _onlyReady = false;
        public bool IsOnlyReadable
        {
            get { return _onlyReady; }
            set
            {
                _onlyReady = value;
                if (_onlyReady == true)
                {
                    Textfield.IsReadOnly = true;
                }
                else
                {
                    Textfield.IsReadOnly = false;
                }
            }
        }
        /// <summary>
        /// Snapshot of Textfield.Text taken at each Text assignment, used to skip writes that would
        /// change nothing.
        /// </summary>
        private string _oldVal = "";
        /// <summary>
        /// Falls back to the current time when no date is picked, so callers cannot tell an unset
        /// picker from now.
        /// </summary>
        public DateTime GetDate
        {
            get
            {
                if (DatePicker.SelectedDate == null) return DateTime.Now;
                else return DatePicker.SelectedDate.Value;

            }
        }
        /// <summary>
        /// Strips € and dots before parsing with the current culture, then truncates: under a
        /// comma-decimal culture "1.234,56" becomes 1234,56 and then 1234. An empty numeric box is
        /// filled with "0" as a side effect; other non-numeric text makes decimal.Parse throw to
        /// the caller.
        /// </summary>
        public int GetInt
        {
            get
            {
                if (IsNumeric || IsFullNumeric)
                {
                    if (Textfield.Text.Length == 0 && IsNumeric)
                    {
                        Textfield.Text = "0";
                        return 0;
                    }
                    else if (Textfield.Text.Length == 0) return 0;
                    else return (int)decimal.Parse(Textfield.Text.Replace("€", "").Replace(".", ""));
                }
                else return 0;
            }
        }
        /// <summary>
        /// Same stripping as GetInt but keeps the fraction and applies to IsNumeric only. new
        /// decimal(0, 0, 0, false, 2) is zero with scale 2, i.e. 0.00.
        /// </summary>
        public decimal GetDecimal
        {
            get
            {
                if (IsNumeric)
                {
                    if (Textfield.Text.Length == 0 && IsNumeric)
                    {
                        Textfield.Text = "0";
                        return new decimal(0, 0, 0, false, 2);
                    }
                    else return decimal.Parse(Textfield.Text.Replace("€", "").Replace(".", ""));
                }
                else return new decimal(0, 0, 0, false, 2);
            }
        }
        /// <summary>
        /// Uses GetDecimal for numeric and GetInt, widened to decimal, for whole-number fields
        /// before calling Globals.DecimalToMask; any other mode yields the fixed "0,00€".
        /// </summary>
        public string GetWährung
        {
            get
            {
                if (IsNumeric || IsFullNumeric)
                {
                    return Globals.DecimalToMask(IsNumeric ? GetDecimal : GetInt, true);
                }
                else return "0,00€";
            }
        }
        /// <summary>
        /// Divides the entry by new decimal(10000, 0, 0, false, 2), which is 100.00, so an entry of
        /// 19 yields the fraction 0.19.
        /// </summary>
        public decimal Percentage
        {
            get
            {
                if(IsPercentage) { 
                if (Textfield.Text.Length == 0 && IsPercentage)
                {
                    Textfield.Text = "0";
                    return new decimal(0, 0, 0, false, 2);
                }
                else return decimal.Parse(Textfield.Text.Replace("€", "").Replace(".", ""))/new decimal(10000,0,0,false,2);
                }
                else return new decimal(0, 0, 0, false, 2);

            }
        }
        /// <summary>
        /// Divides by 100 and adds new decimal(100, 0, 0, false, 2), which is 1.00, giving a
        /// multiplier: 19 becomes 0.19 + 1.00 = 1.19.
        /// </summary>
        public decimal Percentage100
        {
            get
            {
                if (IsPercentage)
                {
                    if (Textfield.Text.Length == 0 && IsPercentage)
                    {
                        Textfield.Text = "0";
                        return new decimal(0, 0, 0, false, 2);
                    }
                    else return (decimal.Parse(Textfield.Text.Replace("€", "").Replace(".", "")))/new decimal(100)+ new decimal(100,0,0,false,2);
                }
                else return new decimal(0, 0, 0, false, 2);
            }
        }
        /// <summary>
        /// Checks run in a fixed order: first an empty numeric box, written back as "0", then date,
        /// date-time, phone and mail modes; everything else is the trimmed box text. Several
        /// branches change state while reading.
        /// </summary>
        public string Text
        {
            get
            {
                if (Textfield.Text.Length == 0 && IsNumeric)
                {
                    Textfield.Text = "0";
                    return "0";
                }
                else if (IsDate == true)
                {

                    if (DatePicker.SelectedDate != null)
                    {
                        return DatePicker.SelectedDate.Value.ToString("dd.MM.yyyy");
                    }
                    else return "";
                }
                else if (IsDateTime == true)
                {
                    String d = "";
                    if (DatePicker.SelectedDate != null)
                    {
                        d = DatePicker.SelectedDate.Value.ToString("dd.MM.yyyy ");
                    }
                    else return "";
                    // Slider texts are joined as they stand, so the result carries no seconds.
                    d += hour.Text + ":" + minute.Text;
                    return d.Trim();
                }
                else if (IsTelefon == true)
                {
                    String d = "";
                    string a = Textfield.Text;
                    // A leading 0 becomes "+49 ", so "030123" gives "+49 30123". "+49" without a
                    // following space gets one inserted, so "+4930123" also gives "+49 30123".
                    if (a.StartsWith("0"))
                    {
                        d = "+49 " + a.Substring(1, a.Length - 1);
                    }
                    else
                    {
                        d = a;
                        if (d.StartsWith("+49"))
                            if (!d.StartsWith("+49 ")) d = "+49 " + a.Substring(3, a.Length - 3);

                    }

                    return d.Trim();
                }
                else if (IsMail == true)
                {
                    String d = "";
                    string a = Textfield.Text;
                    // Needs an @ and a dot anywhere in the text. Failing text turns the border red
                    // and reads as empty.
                    if (!a.Contains("@") || !a.Contains("."))
                    {
                        IsError = true;
                        return "";
                    }
                    else
                    {
                        d = a;
                        IsError = false;
                    }

                    return d.Trim();
                }
                else return Textfield.Text.Trim();
            }

            // Every assignment counts as programmatic: haschangedManually is cleared first, so the
            // self-subscribed OnTextInput handler skips autocomplete. Values ending in € are
            // refused outside text mode. A value equal to the box text is ignored, so repeated
            // assignments raise no event.
            set
            {
                haschangedManually = false;
                try
                {
                    if (this.IsInitialized == false) return;
                    if (value == null) return;
                    if (value.EndsWith("€") && !IsText) return;
                    _oldVal = Textfield.Text;
                    if (value == _oldVal) return;
                    // Date modes pass the value to SetDate and, unless a numeric flag is also set,
                    // fall through to the final branch, which copies it into the hidden TextBox
                    // too.
                    if (IsDate == true || IsDateTime == true) SetDate(value);
                    if (IsText == true)
                    {
                        String newVal = value;
                        if (_oldVal == newVal) return;
                        Textfield.Text = newVal;
                        OnTextInput?.Invoke(this, new TextInput(newVal));
                    }
                    else if (IsMail == true)
                    {
                        string a = value;
                        Textfield.Text = a;
                        OnTextInput?.Invoke(this, new TextInput(a));
                        if (!a.Contains("@") || !a.Contains("."))
                        {
                            IsError = true;

                        }
                        else
                        {

                            IsError = false;
                        }
                    }
                    else
                    {
                        int caretindex = Textfield.CaretIndex;
                        if (IsNumeric || IsPercentage || IsFullNumeric)
                        {
                            // An emptied numeric box shows "0" while the event carries an empty
                            // string.
                            if (value == "")
                            {
                                if (_oldVal == value) return;
                                Textfield.Text = "0";
                                OnTextInput?.Invoke(this, new TextInput(""));
                            }
                            else
                            {

                                // Whole-number mode rounds to two places, then formats with "##0",
                                // which shows no decimals. The caret index is restored because
                                // replacing the text moves it.
                                if (IsFullNumeric)
                                {
                                    decimal en2 = decimal.Parse(value);
                                    en2 = decimal.Round(en2, 2);
                                    Textfield.Text = en2.ToString("##0");
                                    OnTextInput?.Invoke(this, new TextInput(""));
                                    Textfield.CaretIndex = caretindex;
                                }
                                else
                                {
                                    decimal en = decimal.Parse(value);
                                    en = decimal.Round(en, 2);
                                    // "##,##0.#0" groups thousands and shows two decimals, so
                                    // 1234.5 displays as 1.234,50 under a German culture.
                                    // Comparing that formatted form with the old text stops a
                                    // second event when nothing would change.
                                    if (_oldVal == en.ToString("##,##0.#0")) return;
                                    Textfield.Text = en.ToString("##,##0.#0");
                                    OnTextInput?.Invoke(this, new TextInput(Textfield.Text));
                                    Textfield.InvalidateVisual();
                                    Textfield.CaretIndex = caretindex;

                                }

                            }
                        }
                        else
                        {
                            Textfield.Text = value;
                            OnTextInput?.Invoke(this, new TextInput(Textfield.Text));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    if (IsText)
                    {
                        Textfield.Text = "";
                    }
                    else Textfield.Text = "0";
                }

            }
        }
        /// <summary>
        /// Expects "dd.MM.yyyy" for dates and "dd.MM.yyyy HH:mm:ss", with seconds, for date-time.
        /// Anything else throws inside and is only logged, leaving the pickers partly set. An empty
        /// string clears the picker and both sliders.
        /// </summary>
        public void SetDate(string input)
        {
            try
            {
                string format = "";
                string[] split = input.Split(' ');
                string eingabe_1 = split[0];
                if (input == "")
                {
                    hour.Text = "";
                    minute.Text = "";
                    DatePicker.Text = "";
                    return;
                }
               
                // The first space-separated part is assigned to the picker before the exact parse,
                // so it is set even when that parse fails.
                DatePicker.Text = eingabe_1;

                if(!ExtensionClass.IsEmptyOrNull(input)) 
                    DatePicker.SelectedDate = DateTime.ParseExact(eingabe_1, format = "dd.MM.yyyy", CultureInfo.InvariantCulture);
                if (IsDateTime == true)
                {

                    // The full input is parsed again for each part; a value without seconds fails
                    // here after the date is already set.
                    hour.Text = DateTime.ParseExact(input, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture).Hour.ToString();
                    minute.Text = DateTime.ParseExact(input, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture).Minute.ToString();
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); };
        }
        /// <summary>
        /// Runs SetDate twice: once inside the Text setter with the raw value, then with whatever
        /// the Text getter rebuilds from the pickers.
        /// </summary>
        public string DateBinder
        {
            get { return Text; }
            set
            {
                Text = value;
                SetDate(Text);
            }
        }
        /// <summary>
        /// The rebuilt date-time text has no seconds, so the second SetDate re-sets the date and
        /// then stops at the hour parse, leaving the sliders from the first call.
        /// </summary>
        public string DateTimeBinder
        {
            get { return Text; }
            set
            {
                Text = value;
                SetDate(Text);
            }
        }

        private bool _isDate = false;
        /// <summary>
        /// Swaps the TextBox for the date picker and moves the description margin. IsDateTime also
        /// shows the time sliders; clearing either flag shows the TextBox again.
        /// </summary>
        public bool IsDate
        {
            get { return _isDate; }
            set
            {
                _isDate = value;
                if (value == true)
                {

                    Textfield.Visibility = Visibility.Collapsed;
                    DatePicker.Visibility = Visibility.Visible;
                    descr.Margin = new Thickness(0, 5, 0, 0);
                }
                else
                {
                    descr.Margin = new Thickness(0, 5, 0, -5);
                    Textfield.Visibility = Visibility.Visible;
                    DatePicker.Visibility = Visibility.Collapsed;
                }
            }
        }
        private bool _isDateTime = false;
        public bool IsDateTime
        {
            get { return _isDateTime; }
            set
            {
                _isDateTime = value;
                if (value == true)
                {

                    Textfield.Visibility = Visibility.Collapsed;
                    TimePicker.Visibility = Visibility.Visible;
                    DatePicker.Visibility = Visibility.Visible;
                    descr.Margin = new Thickness(0, 5, 0, 0);
                }
                else
                {
                    descr.Margin = new Thickness(0, 5, 0, -5);
                    Textfield.Visibility = Visibility.Visible;
                    DatePicker.Visibility = Visibility.Collapsed;
                    TimePicker.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Matches any character other than digits, comma, hyphen and dot; IsTextAllowed rejects
        /// input containing one.
        /// </summary>
        private readonly static Regex _regexNumeric = new Regex("[^0-9,-.-]+");
        private readonly static Regex _regexFullNumeric = new Regex("[^0-9]+");
        /// <summary>
        /// Anchored at both ends, so every character of the input must be in the class.
        /// </summary>
        private readonly static Regex _regexText = new Regex("^[a-zÄÖÜäöüßA-Z-0-9,---,-_-,-,-,(,)]+$");
        
        /// <summary>
        /// Set by the key and preview-text handlers and cleared by each Text assignment; gates the
        /// autocomplete handler.
        /// </summary>
        private bool haschangedManually = false;
        private bool _isNumeric = false;
        public bool IsNumeric
        {
            get { return _isNumeric; }
            set
            {
                _isNumeric = value;
            }
        }
        
        private bool _sendImmediate = false;
        /// <summary>
        /// Lets numeric fields reformat on every key in Textfield_KeyDown instead of only on Return
        /// or Tab.
        /// </summary>
        public bool SendImmediate
        {
            get { return _sendImmediate; }
            set
            {
                _sendImmediate = value;

            }
        }
        private bool _isFullNumeric = false;
        public bool IsFullNumeric
        {
            get { return _isFullNumeric; }
            set
            {
                _isFullNumeric = value;
            }
        }
        private bool _isPercentage = false;
        public bool IsPercentage
        {
            get { return _isPercentage; }
            set
            {
                _isPercentage = value;
            }
        }
        private bool _isText = false;
        public bool IsText
        {
            get { return _isText; }
            set
            {
                _isText = value;

            }
        }
        /// <summary>
        /// Whole-number fields share the numeric regex, so they also accept commas, dots and minus
        /// signs here. Percentage, mail, phone and date modes are not filtered unless IsText is
        /// also set.
        /// </summary>
        private bool IsTextAllowed(string text)
        {
            if (IsNumeric || IsFullNumeric)
            {
                return !_regexNumeric.IsMatch(text);
            }
            else if (IsText)
            {
                return _regexText.IsMatch(text);
            }
            return true;
        }
        /// <summary>
        /// Range of the suggested tail that is selected after inline completion.
        /// </summary>
        private int _selectionStart;
        private int _selectionLength;
		/// <summary>
		/// Plain holder of the names offered in the autocomplete list, separate from the
		/// autocomplete list element itself.
		/// </summary>
		public class AutoComplete
		{
            public List<Items> itemList = new List<Items>();
            public class Items
            {
                public Items(string na)
                {
                    Name = na;
                }
                public string Name { get; set; }
            }

        }
        AutoComplete autoComplete = new AutoComplete();

        /// <summary>
        /// _currentInput remembers the text from the previous run, so a suggestion is offered only
        /// when the text grew.
        /// </summary>
        string _currentInput = "";
        string _currentSuggestion = "";
        string _currentText = "";
        List<string> SuggestionList = new List<string>();

        /// <summary>
        /// Returns unless the user typed. A z-index of 5000 lets the expanded list draw over
        /// sibling elements in the parent panel, and the control grows 82 over SetHeight while
        /// there are matches. Matching is a case-insensitive substring test against every stored
        /// name.
        /// </summary>
        private void CustomTextField_OnTextInput(object sender, TextInput e)
        {
            if(haschangedManually==false)return;
            Panel.SetZIndex(this, 5000);
            string t = Textfield.Text;
            autocomplete.Items.Clear();
            foreach (var item in autoComplete.itemList)
            {
                if (item.Name.ToLower().Contains(t.ToLower())) autocomplete.Items.Add(item.Name);
            }
            if (autocomplete.Items.Count > 0)
            {
                autocomplete.Visibility = Visibility.Visible;
                this.Height = SetHeight + 82;
            }
            else
            {
                // Without matches only the height is restored, and only once SetHeight has been
                // captured.
                if(SetHeight>0)this.Height = SetHeight;
            }

            //Suggestion
            if (SuggestionList.Count > 0)
            {
                String input = Text;
                // Typing "Ber" with "Berlin" in the list sets the box to "Berlin" and selects the
                // last 3 characters, so the next key overwrites them. Matching is a case-sensitive
                // StartsWith, and the first hit wins.
                if (input.Length > _currentInput.Length && input != _currentSuggestion)
                {
                    _currentSuggestion = SuggestionList.Find(x => x.StartsWith(input));
                    if (_currentSuggestion != null)
                    {
                        _currentText = _currentSuggestion;
                        _selectionStart = input.Length;
                        _selectionLength = _currentSuggestion.Length - input.Length;
                        Textfield.Text = _currentText;
                        Textfield.Select(_selectionStart, _selectionLength);
                    }
                }
                _currentInput = input;
            }
        }
        /// <summary>
        /// Replaces the whole set of names offered.
        /// </summary>
        public void SetAutocomplete(List<string> items)
        {

            autoComplete.itemList.Clear();
            foreach (var item in items)
            {
                autoComplete.itemList.Add(new AutoComplete.Items(item));
            }

        }
        /// <summary>
        /// Adds one name unless an identical, case-sensitive match is already stored.
        /// </summary>
        public void SetAutocomplete(string exactName)
        {
            AutoComplete.Items ac = autoComplete.itemList.Find(X => X.Name == exactName);
            if (ac != null) return;
            autoComplete.itemList.Add(new AutoComplete.Items(exactName));
        }
        /// <summary>
        /// Keeps the caller's list itself, not a copy, so later changes to that list affect
        /// suggestions.
        /// </summary>
        public void SetSuggestion(List<string> suggestions)
        {
            SuggestionList = suggestions;
        }
        /// <summary>
        /// Each object must contain the property, since a missing key yields null and ToString then
        /// throws.
        /// </summary>
        public void SetSuggestion(List<JObject> suggestions,string property)
        {
            List<string> suggestionList = new List<string>();
            foreach (var item in suggestions) suggestionList.Add(item[property].ToString());
            SetSuggestion(suggestionList);
        }

        /// <summary>
        /// Collapses the list, drops the z-index back to 10 and returns to SetHeight; a list that
        /// is already collapsed leaves everything unchanged.
        /// </summary>
        private void CustomTextField_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autocomplete.Visibility == Visibility.Collapsed) return;
            autocomplete.Visibility = Visibility.Collapsed;
            Panel.SetZIndex(this, 10);
            this.Height = SetHeight;
        }

        /// <summary>
        /// A cleared list reports SelectedIndex -1, hence the guard. The chosen name goes through
        /// the Text setter, which clears haschangedManually, so the resulting OnTextInput does not
        /// refill the list.
        /// </summary>
        private void Autocomplete_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(autocomplete.SelectedIndex < 0) return;
            string item = autocomplete.SelectedItem.ToString();
            Text = item;
            autocomplete.Visibility = Visibility.Collapsed;
            this.Height = SetHeight;
        }

        /// <summary>
        /// The sender passed on is the DatePicker, not this control.
        /// </summary>
        private void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DatePicker.SelectedDate == null) return;
            OnDatumChanged?.Invoke(sender, new TextInput(DatePicker.SelectedDate.Value.ToString("dd.MM.yyyy")));
        }
        public void ReloadComponent()
        {
            IsMultiline = this._isMultiline;
        }

        /// <summary>
        /// Marks the edit as manual before filtering; setting Handled drops the rejected
        /// characters.
        /// </summary>
        private void Textfield_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            haschangedManually=true;
            bool _isValid = IsTextAllowed(e.Text);
            if (!_isValid)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Raises OnTextInput with empty text; whether autocomplete runs depends on
        /// haschangedManually.
        /// </summary>
        private void Textfield_TextInput(object sender, TextCompositionEventArgs e)
        {
            OnTextInput?.Invoke(this, new TextInput(""));
        }
        /// <summary>
        /// F12 shows the control's Name. The numpad decimal key returns at once. While focused,
        /// numeric modes reformat only on Return or Tab unless SendImmediate is set; Return on an
        /// empty box does nothing, other keys fill it with "0". Other modes raise OnTextInput
        /// flagged manual on every key.
        /// </summary>
        private void Textfield_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if(e.Key == Key.F12)
                {
                    MessageBox.Show(this.Name, "Name des Feldes");
                    return;
                }
                haschangedManually = true;
                int caretindex = Textfield.CaretIndex;
                if (IsNumeric || IsPercentage || IsFullNumeric)
                {
                    if (e.Key == Key.Decimal) return;
                    else
                    {
                        if (Textfield.IsFocused == true && e.Key != Key.Return && e.Key != Key.Tab && !SendImmediate) return;

                        string input = Textfield.Text;
                        if (input == "")
                        {
                            if (e.Key == Key.Return && input == "") return;
                            Textfield.Text = "0";
                            OnTextInput?.Invoke(this,new TextInput("",true));
                        }
                        else
                         {

                            if (IsFullNumeric)
                            {
                                decimal en2 = decimal.Parse(input);
                                en2 = decimal.Round(en2, 2);
                                Textfield.Text = en2.ToString("##0");
                                OnTextInput?.Invoke(this, new TextInput("", true));
                                Textfield.CaretIndex= caretindex;
                            }
                            else
                            {

                                decimal en = decimal.Parse(input);
                                en = decimal.Round(en, 2);
                                Textfield.Text = en.ToString("##,##0.#0");
                                OnTextInput?.Invoke(this, new TextInput("", true));
                                Textfield.CaretIndex = caretindex;
                            }

                        }

                    }

                }
                else
                {
                    OnTextInput?.Invoke(this, new TextInput("",true));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Textfield.Text = "0";
            }

        }
        /// <summary>
        /// The `as` cast gives null when the sender is not a Button, so the menu then opens without
        /// that placement target.
        /// </summary>
        private void UserControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {

            ContextM.PlacementTarget = sender as Button;
            ContextM.IsOpen = true;
        }

        /// <summary>
        /// Copies the Text property, so the clipboard gets the normalized form: a phone number with
        /// +49, and an invalid mail as empty.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(Text);
        }
        /// <summary>
        /// Tunnels before Textfield_KeyDown and, while focused, acts only on Return or Tab. Passing
        /// Textfield.Text back through the Text setter clears haschangedManually and then stops at
        /// the setter's equality check, so nothing is reformatted here. What remains is closing the
        /// autocomplete list.
        /// </summary>
        private void Textfield_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Textfield.IsFocused == true && e.Key != Key.Return && e.Key != Key.Tab) return;
            haschangedManually = true;
            Text = Textfield.Text;
            if (autoComplete.itemList.Count > 0)
            {
                autocomplete.Visibility = Visibility.Collapsed;
                this.Height = SetHeight;
            }
        }
    }
}
