using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomTreeView.xaml
    /// </summary>
    public partial class CustomTreeView : UserControl
    {
        /// <summary>
        /// One node. Referenz holds the parent's ID ("" at the top); int_ID is ID read as a number
        /// (-1 when it is none).
        /// </summary>
        public class TreePart
        {
            public string ID { get; set; } = "";
            public string Name { get; set; } = "";
            public List<TreePart> Childs { get; set; } = new List<TreePart>();
            public string barcode { get; set; } = "";
            public string type { get; set; } = "";
            public string Referenz { get; set; } = "";
            public string posnr { get; set; } = "";
            public JObject obj { get; set; } = new JObject();
            public string dir { get; set; } = "";
            public int stat1 { get; set; } = -1;
            public string statCol { get; set; } = "";
            public bool useColorRects { get; set; }
            public bool ArgumentBool { get; set; }
            public CustomTreeViewPart viewPart { get; set; }
            /// <summary>
            /// "12" gives 12; "" or "A5" gives -1.
            /// </summary>
            public int int_ID { get => int.TryParse(ID, out int i) ? i : -1; }

            /// <summary>
            /// The node in list (searched at every depth) whose ID equals this node's Referenz, or
            /// null.
            /// </summary>
            public TreePart GetParent(List<TreePart> list)
            {
                // Compared as strings, so Referenz "07" does not find ID "7".
                if (Referenz == null || Referenz.Length == 0)
                    return null;
                return FindByID(list, Referenz);
            }
        }

        public class ClickedTreePart
        {
            public ClickedTreePart(TreePart tree, CustomTreeViewPart view)
            {
                SelectedTree = tree;
                SelectedTreePart = view;
            }
            public TreePart SelectedTree { get; set; }
            public CustomTreeViewPart SelectedTreePart { get; set; }
        }

        public class ClickedTreePartMulti
        {
            public ClickedTreePartMulti(List<TreePart> trees)
            {
                SelectedTree = trees;
            }
            public List<TreePart> SelectedTree { get; set; }
        }

        /// <summary>
        /// A node dropped on another. The view has already moved; the page moves the node between
        /// the Childs lists once it has saved the change.
        /// </summary>
        public class DraggedTreePart
        {
            public TreePart SelectedTree { get; set; }
            public CustomTreeViewPart SelectedTreePart { get; set; }
            public TreePart NewTreePartParent { get; set; }
            public TreePart OldParentTreePart { get; set; }
            public StackPanel OldParentStack { get; set; }
        }

        public delegate void TreeClickedHandler(object sender, ClickedTreePart e);
        public delegate void TreeClickedMultiHandler(object sender, ClickedTreePartMulti e);
        public delegate void TreeDraggedHandler(object sender, DraggedTreePart e);
        public event TreeClickedHandler OnTreeClicked;
        public event TreeClickedMultiHandler OnTreeClickedMulti;
        public event TreeDraggedHandler OnTreepartDragged;

        public TreePart CurrentSelect { get; set; }
        /// <summary>
        /// A click selects one node; a click with Ctrl adds or removes it.
        /// </summary>
        public List<TreePart> multiSelected { get; set; } = new List<TreePart>();
        public List<TreePart> ListTreeParts { get; private set; } = new List<TreePart>();

        private bool _expandAll = true;
        private Point _dragStart;

        public CustomTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Draws the nodes anew and clears the selection. With expandAll false only the top level
        /// is open.
        /// </summary>
        public void SetupTreeView(List<TreePart> parts, bool expandAll = true)
        {
            // The caller's list itself is kept, so ReloadTree redraws whatever the parts hold by
            // then.
            ListTreeParts = parts;
            _expandAll = expandAll;
            CurrentSelect = null;
            multiSelected = new List<TreePart>();
            TreeStack.Children.Clear();
            foreach (TreePart part in parts)
            {
                TreeStack.Children.Add(CreateView(part));
            }
        }

        public void ReloadTree()
        {
            // Also clears the selection and closes or opens every node again according to the
            // stored expandAll.
            SetupTreeView(ListTreeParts, _expandAll);
        }

        private CustomTreeViewPart CreateView(TreePart part)
        {
            CustomTreeViewPart view = new CustomTreeViewPart();
            view.Tag = part;
            // Back link used by MarkSelected and the click events; each redraw replaces it.
            part.viewPart = view;
            // E.g. posnr "3.1" and Name "Wand" give "3.1 - Wand".
            view.TreeHeader.Text = part.posnr.Length > 0 ? part.posnr + " - " + part.Name : part.Name;
            view.TreeHeader.FontWeight = part.Childs.Count > 0 ? FontWeights.Bold : FontWeights.Normal;
            // Width 0 hides both squares, but their colours are still set below.
            view.AllProof.Width = view.PosProof.Width = part.useColorRects ? 6 : 0;
            view.AllProof.Margin = view.PosProof.Margin = new Thickness(0, 0, 2, 0);
            SetStatusColorByID(part.stat1, view);
            SetStatusColorByString(part.statCol, view);
            view.Excenter.Width = 12;
            view.Excenter.Height = 12;
            // Hidden rather than Collapsed keeps the 12 px slot, so headers of leaves and parents
            // stay aligned.
            view.Excenter.Visibility = part.Childs.Count > 0 ? Visibility.Visible : Visibility.Hidden;
            view.TreeChilds.Visibility = _expandAll ? Visibility.Visible : Visibility.Collapsed;
            view.TreeChilds.Margin = new Thickness(14, 0, 0, 0);
            SetExcenterIcon(view);
            view.Excenter.MouseLeftButtonDown += Excenter_MouseLeftButtonDown;
            view.bgStack.MouseLeftButtonDown += BgStack_MouseLeftButtonDown;
            view.bgStack.MouseMove += BgStack_MouseMove;
            view.bgStack.AllowDrop = true;
            view.bgStack.Drop += BgStack_Drop;
            foreach (TreePart child in part.Childs)
            {
                view.TreeChilds.Children.Add(CreateView(child));
            }
            return view;
        }

        private void SetExcenterIcon(CustomTreeViewPart view)
        {
            string img = view.TreeChilds.Visibility == Visibility.Visible ? "Icon - Arrow Down" : "Icon - Arrow Right";
            // The icon is not loaded in the designer.
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                view.Excenter.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/Icons/" + img + ".png"));
        }

        private void Excenter_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CustomTreeViewPart view = GetView((DependencyObject)sender);
            view.TreeChilds.Visibility = view.TreeChilds.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            SetExcenterIcon(view);
            // Handled stops this click from bubbling on to other MouseLeftButtonDown handlers.
            e.Handled = true;
        }

        private void BgStack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Remembered so MouseMove can tell a drag from a click.
            _dragStart = e.GetPosition(this);
            CustomTreeViewPart view = GetView((DependencyObject)sender);
            Click(view.Tag as TreePart, Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
            e.Handled = true;
        }

        /// <summary>
        /// Selects part like a mouse click and raises OnTreeClicked and OnTreeClickedMulti.
        /// </summary>
        private void Click(TreePart part, bool addToSelection)
        {
            if (part == null)
                return;
            if (!addToSelection)
            {
                multiSelected.Clear();
                multiSelected.Add(part);
            }
            else if (multiSelected.Contains(part))
            {
                multiSelected.Remove(part);
            }
            else
            {
                multiSelected.Add(part);
            }
            // Set even when a Ctrl-click has just removed part from multiSelected.
            CurrentSelect = part;
            MarkSelected();
            OnTreeClicked?.Invoke(this, new ClickedTreePart(part, part.viewPart));
            // Handlers get multiSelected itself, so later clicks change the list they hold.
            OnTreeClickedMulti?.Invoke(this, new ClickedTreePartMulti(multiSelected));
        }

        private void MarkSelected()
        {
            // A missing resource, or one that is not a SolidColorBrush, falls back to
            // LightSkyBlue.
            Brush sel = Application.Current.Resources["StaticCYRIBEXLightBlue"] as SolidColorBrush ?? Brushes.LightSkyBlue;
            MarkSelected(ListTreeParts, sel);
        }

        /// <summary>
        /// Walks the whole tree. Contains compares references, so only these exact TreePart objects
        /// are marked.
        /// </summary>
        private void MarkSelected(List<TreePart> parts, Brush sel)
        {
            foreach (TreePart part in parts)
            {
                if (part.viewPart != null)
                    part.viewPart.bgStack.Background = multiSelected.Contains(part) ? sel : Brushes.Transparent;
                MarkSelected(part.Childs, sel);
            }
        }

        /// <summary>
        /// Adds part to the selection without a click; with fireEvent the click events are raised.
        /// A null part is ignored.
        /// </summary>
        public void SetSelected(TreePart part, bool fireEvent = false)
        {
            if (part == null)
                return;
            // Never adds a duplicate and never removes.
            if (!multiSelected.Contains(part))
                multiSelected.Add(part);
            CurrentSelect = part;
            MarkSelected();
            if (fireEvent)
            {
                OnTreeClicked?.Invoke(this, new ClickedTreePart(part, part.viewPart));
                OnTreeClickedMulti?.Invoke(this, new ClickedTreePartMulti(multiSelected));
            }
        }

        /// <summary>
        /// Clicks the top-level node at index.
        /// </summary>
        public void SetSelectedByIndex(int index)
        {
            if (index < 0 || index >= ListTreeParts.Count)
                return;
            Click(ListTreeParts[index], false);
        }

        /// <summary>
        /// Clicks the node whose int_ID is id.
        /// </summary>
        public void SetSelectedByInternID(int id)
        {
            // Compared as text, so ID "007" is not found by 7. When nothing matches, Click ignores
            // the null.
            Click(FindByID(ListTreeParts, id.ToString()), false);
        }

        public TreePart GetTreePartFromID(string id)
        {
            return FindByID(ListTreeParts, id);
        }

        /// <summary>
        /// Depth-first in pre-order; when IDs repeat, the first hit wins.
        /// </summary>
        private static TreePart FindByID(List<TreePart> list, string id)
        {
            foreach (TreePart part in list)
            {
                if (part.ID == id)
                    return part;
                TreePart found = FindByID(part.Childs, id);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Compares references; returns null for a top-level node.
        /// </summary>
        private static TreePart FindParentOf(List<TreePart> list, TreePart child)
        {
            foreach (TreePart part in list)
            {
                if (part.Childs.Contains(child))
                    return part;
                TreePart found = FindParentOf(part.Childs, child);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Left square of a coloured node: the status (-1 none, 1991000000 … 1991000004 as in the
        /// bill of quantities: Angelegt, Bearbeitet, Abgeschlossen, Ungültig, Fertig).
        /// </summary>
        public void SetStatusColorByID(int status, CustomTreeViewPart view)
        {
            if (view == null)
                return;
            Color col;
            switch (status)
            {
                case 1991000000: col = Colors.LightGray; break;
                case 1991000001: col = Colors.Orange; break;
                case 1991000002: col = Colors.ForestGreen; break;
                case 1991000003: col = Colors.OrangeRed; break;
                case 1991000004: col = Colors.DodgerBlue; break;
                // Any other value, -1 included, leaves the square transparent.
                default: col = Colors.Transparent; break;
            }
            view.AllProof.Background = new SolidColorBrush(col);
        }

        /// <summary>
        /// Right square of a coloured node: a colour name or "#AARRGGBB"; "" leaves it empty.
        /// </summary>
        public void SetStatusColorByString(string col, CustomTreeViewPart view)
        {
            if (view == null)
                return;
            Brush brush = Brushes.Transparent;
            if (!string.IsNullOrEmpty(col))
            {
                // A string the converter rejects with FormatException leaves the square
                // transparent, e.g. "Red" works but "Rot" does not.
                try { brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(col)); }
                catch (System.FormatException) { }
            }
            view.PosProof.Background = brush;
        }

        private static CustomTreeViewPart GetView(DependencyObject element)
        {
            // Climbs from the clicked element to its node view; null when there is none.
            while (element != null && !(element is CustomTreeViewPart))
                element = VisualTreeHelper.GetParent(element);
            return element as CustomTreeViewPart;
        }

        private void BgStack_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging starts only when OnTreepartDragged has a handler.
            if (OnTreepartDragged == null || e.LeftButton != MouseButtonState.Pressed)
                return;
            Vector diff = e.GetPosition(this) - _dragStart;
            // Movement below the system drag threshold on both axes counts as a click.
            if (System.Math.Abs(diff.X) < SystemParameters.MinimumHorizontalDragDistance && System.Math.Abs(diff.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            CustomTreeViewPart view = GetView((DependencyObject)sender);
            // The view itself is the drag data; Drop reads it back by type.
            DragDrop.DoDragDrop(view, view, DragDropEffects.Move);
        }

        /// <summary>
        /// Moves the dragged view to the end of the target's children and reports the move.
        /// Dropping a node on itself or on one of its own children does nothing.
        /// </summary>
        private void BgStack_Drop(object sender, DragEventArgs e)
        {
            CustomTreeViewPart dragged = e.Data.GetData(typeof(CustomTreeViewPart)) as CustomTreeViewPart;
            CustomTreeViewPart target = GetView((DependencyObject)sender);
            // Data of another type arrives as null.
            if (dragged == null || target == null || dragged == target)
                return;
            TreePart draggedPart = dragged.Tag as TreePart;
            TreePart targetPart = target.Tag as TreePart;
            if (FindByID(draggedPart.Childs, targetPart.ID) != null)
                return;
            StackPanel oldStack = dragged.Parent as StackPanel;
            // Removed first because an element can have only one parent; adding it while still
            // attached would throw.
            oldStack.Children.Remove(dragged);
            target.TreeChilds.Children.Add(dragged);
            target.TreeChilds.Visibility = Visibility.Visible;
            // The target now has a child, so its arrow must show.
            target.Excenter.Visibility = Visibility.Visible;
            e.Handled = true;
            OnTreepartDragged?.Invoke(this, new DraggedTreePart
            {
                SelectedTree = draggedPart,
                SelectedTreePart = dragged,
                NewTreePartParent = targetPart,
                OldParentTreePart = FindParentOf(ListTreeParts, draggedPart),
                OldParentStack = oldStack
            });
        }
    }
}
