/*
 * Property panel for the PDF layout element that is currently selected. SetType shows the editor
 * groups that fit the element's kind, and the Set… methods load the element's values and choice
 * lists into the controls. User edits come back out as events, each raised with this panel as
 * sender. Most events carry no value, so a listener reads the new state through GetText,
 * GetTextAlign, GetITextAlign, Underline or Bold. Thickness, alignment, colour and reordering
 * events pass their value in the event itself.
 */
using KostenberechnungWPF.Controls;
using System.Collections.Generic;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CustomButton = KostenberechnungWPF.Controls.CustomButton;
using CustomCombobox = KostenberechnungWPF.Controls.CustomCombobox;
using CustomLabel = KostenberechnungWPF.Controls.CustomLabel;
using CustomNumericSlider = KostenberechnungWPF.Controls.CustomNumericSlider;
using CustomPDFColorPicker = KostenberechnungWPF.Controls.CustomPDFColorPicker;
using CustomTextField = KostenberechnungWPF.Controls.CustomTextField;
using TextBlock = System.Windows.Controls.TextBlock;

namespace KostenberechnungWPF.PDF {
    /// <summary>
    /// Interaction logic for PDFProperties.xaml
    /// </summary>
  public partial class PDFProperties : UserControl {
    /// <summary>
    /// Raised after an entry in listboxIndex is moved up or down. It carries the moved item's IntID
    /// and the position the item now holds in the list.
    /// </summary>
    public event SortierungChanged OnSortierungChanged;

    public delegate void SortierungChanged(object sender, int id, int indexNew);

    public event VariableChanged OnVariableChanged;
    public event VariableSummChanged OnVariableSummChanged;
    public event StatusUpdateHandler OnAlignChanged;

    public event StatusHandlerThickness OnNewThickness;
    public event StatusButtonDelete OnButtonDelete;
    public event StatusButtonLock OnStatusButtonLock;
    public event StatusHoriButtonLock OnStatusHorizontalButtonLock;
    public event StatusVertButtonLock OnStatusVerticalButtonLock;

    public event TextUnderline OnTextUnderlineChanged;
    public event TextBold OnTextBoldChanged;
    public event TextSizeFloat OnTextFloatSize;
    public event TextSizeFloatListe OnTextFloatSizeListe;
    public event ElementCopy OnElementCopy;
    public event ImageChanged OnImageChanged;

    public event ColorTextChanged OnColorTextChanged;
    public event ColorBackChanged OnColorBackChanged;

    /// <summary>
    /// Backing fields for Underline and Bold, which the checkbox handlers set further down.
    /// </summary>
    private bool _underline = false;
    private bool _bold = false;
    /// <summary>
    /// Holds the current frame thickness for all four sides. Each slider handler changes one side
    /// of this value and sends the whole of it, so the other three sides keep their values between
    /// edits. Thickness is a struct, so each event receives a copy.
    /// </summary>
    private Thickness rth = new Thickness(0, 0, 0, 0);


    public bool Underline {
      get { return _underline; }
      // Raises the event on every assignment, even when the value does not change. A listener then
      // reads Underline back from the sender.
      set {
        _underline = value;
        OnTextUnderlineChanged?.Invoke(this);
      }
    }

    public bool Bold {
      get { return _bold; }
      set {
        _bold = value;
        OnTextBoldChanged?.Invoke(this);
      }
    }


    /// <summary>
    /// Builds the font size lists and wires the child controls to the panel's own events.
    /// </summary>
    public PDFProperties() {
      InitializeComponent();

      // Adds the sizes 8 through 24 to both lists, which is 17 entries. Index 4 therefore selects
      // 12.
      for (float i = 8; i < 25; i++) {
        Fontsizer.Items.Add(i);
        Fontsizer2.Items.Add(i);
      }
      Fontsizer.SelectedIndex = 4;
      Fontsizer2.SelectedIndex = 4;
      // Handlers are attached only after the initial selection is set. Because of this, the
      // default size of 12 does not raise OnTextFloatSize or OnTextFloatSizeListe while the panel
      // is being built.
      Fontsizer.SelectionChanged += Fontsizer_SelectionChanged;
      Fontsizer2.SelectionChanged += Fontsizer2_SelectionChanged;
      Variable.SelectionChanged += Variable_SelectionChanged;
      colPickText.OnColorTextChanged += ColPickText_OnColorTextChanged;
      // Both pickers expose the same OnColorTextChanged event. The background picker's change is
      // passed on as OnColorBackChanged, so listeners can tell the two apart.
      colPickBack.OnColorTextChanged += ColPickBack_OnColorTextChanged;
      VariableSumme.SelectionChanged += VariableSumme_SelectionChanged1;
      ReloadImageCombo();
    }

    private void VariableSumme_SelectionChanged1(object sender, SelectionChangedEventArgs e) {
      OnVariableSummChanged?.Invoke(this);
    }

    private void ColPickBack_OnColorTextChanged(object sender, Color currentColor) {
      OnColorBackChanged?.Invoke(this, currentColor);
    }

    private void ColPickText_OnColorTextChanged(object sender, Color currentColor) {
      OnColorTextChanged?.Invoke(this, currentColor);
    }

    public void ReloadImageCombo() {
      foreach (var i in Globals.ListImagesPDF) {
      }
    }

    private void Variable_SelectionChanged(object sender,
      System.Windows.Controls.SelectionChangedEventArgs e) {
      // With a non-empty selection, the text becomes the variable name with a dollar sign in
      // front, so "Preis" becomes "$Preis". With no selection, or an empty name, the typed text is
      // kept. OnVariableChanged is raised in both cases.
      Textblock.Text = Variable.SelectedItem != null && Variable.SelectedItem.ToString().Length > 0 ? "$" + Variable.SelectedItem.ToString() : Textblock.Text;
      OnVariableChanged?.Invoke(this);
    }

    private void Fontsizer_SelectionChanged(object sender,
      System.Windows.Controls.SelectionChangedEventArgs e) {
      OnTextFloatSize?.Invoke(this);
    }

    private void Fontsizer2_SelectionChanged(object sender,
      System.Windows.Controls.SelectionChangedEventArgs e) {
      OnTextFloatSizeListe?.Invoke(this);
    }

    /// <summary>
    /// Shows the lock state by colour: red when locked, green when unlocked. SetLockHo and SetLockV
    /// below do the same for the horizontal and vertical locks.
    /// </summary>
    public void SetLock(bool locked) {
      if (locked)
        locking.IconBrush = new SolidColorBrush(Colors.Red);
      else
        locking.IconBrush = new SolidColorBrush(Colors.Green);
      locking.IconImg = locking.IconImg;
    }

    public void SetLockHo(bool locked) {
      if (locked)
        lockingHor.IconBrush = new SolidColorBrush(Colors.Red);
      else
        lockingHor.IconBrush = new SolidColorBrush(Colors.Green);
      lockingHor.IconImg = lockingHor.IconImg;
    }
    public void SetLockV(bool locked) {
      if (locked)
        lockingVert.IconBrush = new SolidColorBrush(Colors.Red);
      else
        lockingVert.IconBrush = new SolidColorBrush(Colors.Green);
      lockingVert.IconImg = lockingVert.IconImg;
    }

    /// <summary>
    /// Hides every editor group and then reveals the ones for the given type. TextStack stays
    /// visible for every type except ObjektListe. listobjekt is not reset first, so the types that
    /// leave it untouched keep whatever visibility it had before.
    /// </summary>
    public void SetType(PDFElementType type) {
      Textfield.Visibility = Visibility.Hidden;
      Variablen.Visibility = Visibility.Hidden;
      Imaging.Visibility = Visibility.Hidden;
      Tabelle.Visibility = Visibility.Hidden;
      Rahmen.Visibility = Visibility.Hidden;
      Checkbox.Visibility = Visibility.Hidden;
      Liste.Visibility = Visibility.Hidden;
      DateText.Visibility = Visibility.Hidden;
      TextStack.Visibility = Visibility.Visible;
      switch (type) {
        case PDFElementType.Textfield:
          Textfield.Visibility = Visibility.Visible;
          Variablen.Visibility = Visibility.Hidden;
          Imaging.Visibility = Visibility.Hidden;
          listobjekt.Visibility = Visibility.Hidden;
          break;
        case PDFElementType.Datum:
          // Fills the text with the current date in day.month.year form, with two-digit day and
          // month. It also flags the text block as a date.
          Textblock.SetDate(System.DateTime.Now.ToString("dd.MM.yyyy"));
          Textfield.Visibility = Visibility.Visible;
          Textblock.IsDate = true;
          Imaging.Visibility = Visibility.Hidden;
          listobjekt.Visibility = Visibility.Hidden;
          break;
        case PDFElementType.Rahmen:
          Rahmen.Visibility = Visibility.Visible;
          Textfield.Visibility = Visibility.Hidden;
          Variablen.Visibility = Visibility.Hidden;
          Imaging.Visibility = Visibility.Hidden;
          break;
        case PDFElementType.Variable:
          Variablen.Visibility = Visibility.Visible;
          Textfield.Visibility = Visibility.Visible;
          listobjekt.Visibility = Visibility.Hidden;
          Imaging.Visibility = Visibility.Hidden;
          break;
        case PDFElementType.Image:
          Imaging.Visibility = Visibility.Visible;
          break;
        case PDFElementType.Tabelle:
          Tabelle.Visibility = Visibility.Visible;
          break;
        case PDFElementType.TabelleV2:
          Tabelle.Visibility = Visibility.Visible;
          break;
        case PDFElementType.Checkbox:
          Checkbox.Visibility = Visibility.Visible;
          break;
        case PDFElementType.Liste:
          Liste.Visibility = Visibility.Visible;
          break;
        case PDFElementType.DateTimeText:
          DateText.Visibility = Visibility.Visible;
          break;
        case PDFElementType.ObjektListe:
          Variablen.Visibility = Visibility.Visible;
          Textfield.Visibility = Visibility.Visible;
          Imaging.Visibility = Visibility.Hidden;
          listobjekt.Visibility = Visibility.Visible;
          TextStack.Visibility = Visibility.Hidden;
          break;
        // Shows only TextStack, because all other groups were hidden above.
        case PDFElementType.Trennlinie:
          break;
      }
    }

    public string GetText() {
      return Textblock.Text;
    }

    public System.Windows.TextAlignment GetTextAlign() {
      // Left wins over right when checking. If neither is checked, the result is Center, which
      // matches a checked middle button.
      if (left.IsChecked.Value)
        return System.Windows.TextAlignment.Left;
      if (right.IsChecked.Value)
        return System.Windows.TextAlignment.Right;
      return System.Windows.TextAlignment.Center;
    }

    private void AlignmentChanged(object sender, RoutedEventArgs e) {
      OnAlignChanged?.Invoke(this, new Align(GetTextAlign()));
    }

    /// <summary>
    /// Converts the panel's WPF alignment into the iText layout alignment used when the PDF is
    /// written. Only left, right and center can come out of it.
    /// </summary>
    public iText.Layout.Properties.TextAlignment GetITextAlign() {
      var ta = GetTextAlign();
      switch (ta) {
        case System.Windows.TextAlignment.Left:
          return iText.Layout.Properties.TextAlignment.LEFT;
        case System.Windows.TextAlignment.Right:
          return iText.Layout.Properties.TextAlignment.RIGHT;
        default:
          return iText.Layout.Properties.TextAlignment.CENTER;
      }
    }

    /// <summary>
    /// Checks the radio button that matches the given alignment. Any other iText value, such as
    /// JUSTIFIED, leaves the buttons unchanged. Pass false for eventcall to load an element's
    /// stored alignment without echoing an OnAlignChanged back to it.
    /// </summary>
    public void SetITextAlign(iText.Layout.Properties.TextAlignment al, bool eventcall = true) {
      if (al == iText.Layout.Properties.TextAlignment.LEFT)
        left.IsChecked = true;
      if (al == iText.Layout.Properties.TextAlignment.RIGHT)
        right.IsChecked = true;
      if (al == iText.Layout.Properties.TextAlignment.CENTER)
        mid.IsChecked = true;
      if (eventcall)
      OnAlignChanged?.Invoke(this, new Align(GetTextAlign()));
    }

    /// <summary>
    /// Event payload that carries the alignment chosen in the panel.
    /// </summary>
    public class Align {
      public Align(System.Windows.TextAlignment ali) {
        Alignment = ali;
      }

      public System.Windows.TextAlignment Alignment { get; set; }
    }

    /// <summary>
    /// Event payload that carries the full four-sided frame thickness.
    /// </summary>
    public class ThicknessEvent {
      public ThicknessEvent(Thickness ali) {
        Thick = ali;
      }

      public Thickness Thick { get; set; }
    }

    public delegate void StatusUpdateHandler(object sender, Align e);

    private void CustomButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
      OnButtonDelete?.Invoke(this);
    }

    public delegate void StatusButtonDelete(object sender);

    private void Locking_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
      OnStatusButtonLock?.Invoke(this);
    }

    public delegate void StatusButtonLock(object sender);

    private void LockingHori(object sender, System.Windows.Input.MouseButtonEventArgs e) {
      OnStatusHorizontalButtonLock?.Invoke(this);
    }

    public delegate void StatusHoriButtonLock(object sender);


    private void LockingVert(object sender, System.Windows.Input.MouseButtonEventArgs e) {
      OnStatusVerticalButtonLock?.Invoke(this);
    }

    public delegate void StatusVertButtonLock(object sender);



    private void CheckBox_Checked(object sender, RoutedEventArgs e) {
      Underline = true;
    }

    private void CheckBox_Unchecked(object sender, RoutedEventArgs e) {
      Underline = false;
    }

    private void CheckBox_Checked_1(object sender, RoutedEventArgs e) {
      Bold = true;
    }

    private void CheckBox_Unchecked_1(object sender, RoutedEventArgs e) {
      Bold = false;
    }





    public delegate void TextUnderline(object sender);

    private void Rahmenlinks_OnFullNumericChanged_1(object sender,
      CustomNumericSlider.NewValueDouble e) {
      // Updates only the left side of the stored thickness. The other three sides come from
      // earlier edits or from SetThickness.
      rth.Left = e.NewVal;
      OnNewThickness?.Invoke(this, new ThicknessEvent(rth));
    }

    public delegate void TextBold(object sender);

    private void Rahmenrechts_OnFullNumericChanged(object sender,
      CustomNumericSlider.NewValueDouble e) {
      rth.Right = e.NewVal;
      OnNewThickness?.Invoke(this, new ThicknessEvent(rth));
    }

    private void Rahmenoben_OnFullNumericChanged(object sender,
      CustomNumericSlider.NewValueDouble e) {
      rth.Top = e.NewVal;
      OnNewThickness?.Invoke(this, new ThicknessEvent(rth));
    }

    /// <summary>
    /// Handles the bottom side of the frame thickness.
    /// </summary>
    private void OnFullNumericChanged(object sender, CustomNumericSlider.NewValueDouble e) {
      rth.Bottom = e.NewVal;
      OnNewThickness?.Invoke(this, new ThicknessEvent(rth));
    }
    /// <summary>
    /// Replaces the stored thickness so that later single-side edits start from the loaded
    /// element's values. It also writes all four numbers into the slider text fields.
    /// </summary>
    public void SetThickness(Thickness th) {
      rth = th;
      Rahmenlinks.Text = th.Left.ToString();
      Rahmenrechts.Text = th.Right.ToString();
      Rahmenoben.Text = th.Top.ToString();
      Rahmenunten.Text = th.Bottom.ToString();
    }

    public delegate void StatusHandlerThickness(object sender, ThicknessEvent e);

    public delegate void TextSizeFloat(object sender);

    public delegate void TextSizeFloatListe(object sender);

    public delegate void ElementCopy(object sender);

    public delegate void ImageChanged(object sender);
    
    public delegate void VariableChanged(object sender);

    public delegate void VariableSummChanged(object sender);

    public delegate void ColorTextChanged(object sender,Color currentColor);
    public delegate void ColorBackChanged(object sender, Color currentColor);

    /// <summary>
    /// Replaces the variable choices and selects the element's current binding. Clearing the items
    /// raises Variable.SelectionChanged, so OnVariableChanged can fire during this call.
    /// </summary>
    public void SetBindungItems(List<string> vars, string bindung) {
      Variable.Items.Clear();
      vars.ForEach((x)=> { Variable.Items.Add(x); });
      Variable.SelectedItem = bindung;
    }

    /// <summary>
    /// Fills the sum variable list. The default empty binding selects an empty entry only if one is
    /// in the list.
    /// </summary>
    public void SetBindungTabelleSumme(List<string> vars,string bind = "") {
      VariableSumme.Items.Clear();
      vars.ForEach((x) => { VariableSumme.Items.Add(x); });
      VariableSumme.SelectedItem = bind;
    }

    public void SetBindungTabelleItems(List<string> vars, string bindung) {
      TabellenVariable.Items.Clear();
      vars.ForEach((x) => { TabellenVariable.Items.Add(x); });
      TabellenVariable.SelectedItem = bindung;
    }

    /// <summary>
    /// Fills the list variable choices. Selecting the binding triggers
    /// ListeVariable_SelectionChanged, which shows or hides Spalten.
    /// </summary>
    public void SetBindungListeItems(List<string> vars, string bindung) {
      ListeVariable.Items.Clear();
      vars.ForEach((x) => { ListeVariable.Items.Add(x); });
      ListeVariable.SelectedItem = bindung;
    }

    public void SetBindungBoolItems(List<string> vars, string bindung) {
      CheckboxVariable.Items.Clear();
      vars.ForEach((x) => { CheckboxVariable.Items.Add(x); });
      CheckboxVariable.SelectedItem = bindung;
    }

    private void CustomButton_MouseDown_1(object sender,
      System.Windows.Input.MouseButtonEventArgs e) {
      OnElementCopy?.Invoke(this);
    }

    private void Images_SelectionChanged(object sender,
      System.Windows.Controls.SelectionChangedEventArgs e) {
      OnImageChanged?.Invoke(this);
    }

    private void ZeilenZahl_OnFullNumericChanged(object sender, CustomNumericSlider.NewValue e) {

    }

    private void ListeVariable_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
      // The first entry hides the column settings. Any other index shows them, and that includes
      // -1, where nothing is selected.
      if (ListeVariable.SelectedIndex == 0) {
        Spalten.Visibility = Visibility.Hidden;
  }
      else {
        Spalten.Visibility = Visibility.Visible;
      }

    }

    private void VariableSumme_SelectionChanged(object sender, SelectionChangedEventArgs e) {

    }

    /// <summary>
    /// Binds listboxIndex to the given list and shows each item's Text.
    /// </summary>
    public void SetupListboxIndexReihenfolge(
      List<CustomCombobox.ComboBoxItemClass> items) {
      // ItemsSource is cleared first so the list redraws even when the reorder handlers pass back
      // the same List instance in its new order.
      listboxIndex.ItemsSource = null;
      var Created = new System.Windows.Data.Binding() {Source = items};
      listboxIndex.ItemsSource = items;
      listboxIndex.DisplayMemberPath = "Text";
      listboxIndex.SelectedValuePath = "Text";
      listboxIndex.SetBinding(ItemsControl.ItemsSourceProperty, Created);
    }

    /// <summary>
    /// Moves the selected entry one place up. Nothing happens when no entry is selected or the
    /// entry is already first.
    /// </summary>
    private void CustomButton_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
      if (listboxIndex.SelectedIndex < 0) return;
      if (listboxIndex.SelectedIndex == 0) return;
      var A = listboxIndex.SelectedItem as CustomCombobox.ComboBoxItemClass;
      var L = listboxIndex.ItemsSource as List<CustomCombobox.ComboBoxItemClass>;
      // With items [a,b,c] and c selected, IndexA goes from 2 to 1. Removing c leaves [a,b], and
      // inserting at 1 gives [a,c,b].
      var IndexA = L.IndexOf(A);
      IndexA--;
      L.Remove(A);
      L.Insert(IndexA, A);
      SetupListboxIndexReihenfolge(L);
      // Selects the moved entry again, so repeated clicks keep moving the same item.
      listboxIndex.SelectedIndex = IndexA;
      OnSortierungChanged?.Invoke(this,A.IntID,IndexA);
    }

    /// <summary>
    /// Moves the selected entry one place down. Nothing happens when no entry is selected or the
    /// entry is already last.
    /// </summary>
    private void CustomButton_MouseUp_1(object sender, System.Windows.Input.MouseButtonEventArgs e) {
      if (listboxIndex.SelectedIndex < 0) return;
      if (listboxIndex.SelectedIndex == listboxIndex.Items.Count -1) return;
      var A = listboxIndex.SelectedItem as CustomCombobox.ComboBoxItemClass;
      var L = listboxIndex.ItemsSource as List<CustomCombobox.ComboBoxItemClass>;
      // With items [a,b,c] and a selected, IndexA goes from 0 to 1. Removing a leaves [b,c], and
      // inserting at 1 gives [b,a,c]. The last-item check above keeps the insert position within
      // the list.
      var IndexA = L.IndexOf(A);
      IndexA++;
      L.Remove(A);
      L.Insert(IndexA,A);
      SetupListboxIndexReihenfolge(L);
      listboxIndex.SelectedIndex = IndexA;
      // Reports the moved item's IntID and its new position.
      OnSortierungChanged?.Invoke(this, A.IntID, IndexA);
    }
  }
}
