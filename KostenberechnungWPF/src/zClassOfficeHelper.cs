/*
 * Runs an on-screen help tour in which a rectangle showing a copy of part of mainGrid and a text
 * field beside it move from tip to tip, each tip stored as positions and sizes in one JSON file
 * per frontend name in the Helper folder under Globals.MainDir. Init must run first: it fills the
 * static fields, walks the selected tabs of the given tab control to get the frontend names, loads
 * the matching files into listHelpers and shows the first tip. SetMagnifi joins the positions of
 * all loaded configs into one numbered sequence, scales the stored values to the current window
 * size and places or animates both elements, and the arrow keys step through that sequence. In
 * admin mode both elements can be dragged or resized, and the save and reorder buttons copy the
 * on-screen layout into currentPos and rewrite every loaded file. currentPos, LastIndex and
 * listHelpers are shared by all of these paths.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using KostenberechnungWPF.Controls;
using System.Windows.Interop;
using Microsoft.SqlServer.Server;
using Microsoft.Win32;
using System.Windows.Input;
namespace KostenberechnungWPF
{
    public static class zClassOfficeHelper
    {

        static Grid CyribexHelperGrid;
        static Border magniBorder;
        static Rectangle magnifyingGlass;
        static CustomHelperTextField helperText;
        static Grid mainGrid;

        /// <summary>
        /// Holds the frontend names joined with backslashes. It is shown in the text field and
        /// stored as Named_Level when SaveHelps creates a new config.
        /// </summary>
        static string aktFrontendsDir = "";
        static bool isDragging = false;
        private static Point startPoint;
        static FrameworkElement lastClickedElement;
        /// <summary>
        /// Index of the shown tip in the list that SetMagnifi builds from all configs. NextTip and
        /// LastTip step from it.
        /// </summary>
        static int LastIndex = 0;

        /// <summary>
        /// Duration in milliseconds of every margin and size animation in SetMagnifi.
        /// </summary>
        static double AnimTime = 250; 
        /// <summary>
        /// Tip being shown or edited. Null means no tip is selected, so the next SaveHelps appends
        /// a new position instead of overwriting one.
        /// </summary>
        static HelperConfig.HelperPos currentPos;

        public static void Init(Grid helpergrid, CustomHelperTextField texter, CustomTabControl ctrl, Grid gr, Border maBord, Rectangle maRect)
        {
            // Configs are reloaded on every Init, so a tip saved earlier in this session comes
            // back from disk, not from memory.
            listHelpers.Clear();

            if (!Directory.Exists(Globals.MainDir + @"Helper"))
            {
                Directory.CreateDirectory(Globals.MainDir + @"Helper");
            }
            bool adm = DatabaseHandler.ActualUser.IsAdmin;
            // An admin who answers anything other than Yes gets the normal read-only tour.
            if (adm)
               if(MessageBox.Show("Möchten Sie die Hilfe als Admin starten? Dann können Sie die Hilfe bearbeiten und speichern.", "Admin" , MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    adm = false;
                }


            currentPos = null;
           // Yields the selected tabs from the outer control down through nested ones. A tab's
           // LicenseNamed is used as its name when it is not empty; otherwise its header text is
           // used.
           var tabs = IterateTabControl(ctrl);
            List<string> tabs2 = new List<string>();
            tabs.ForEach(x =>
            {
                if (x.LicenseNamed.Length > 0)
                {
                    tabs2.Add( x.LicenseNamed);
                } else
                {
                    tabs2.Add(x.Header.ToString());
                }
            });

            CyribexHelperGrid = helpergrid;
            mainGrid = gr;
            magniBorder = maBord;
            magnifyingGlass = maRect;
            helperText = texter;
                CyribexHelperGrid.Visibility = Visibility.Visible;
            // Each handler is removed before any handler is added, so calling Init again does not
            // subscribe twice. The drag handlers are only added back by SetupAdminView, so a
            // normal user cannot move the elements.
            MainWindow.MainView.PreviewKeyDown -= MainView_PreviewKeyDown;
            MainWindow.MainView.PreviewKeyDown += MainView_PreviewKeyDown;
            magniBorder.MouseDown -= MagniBorder_MouseDown;
            magniBorder.MouseUp -= MagniBorder_MouseUp;
            MainWindow.MainView.MouseMove -= OnMouseMove;

            helperText.MouseDown -= MagniBorder_MouseDown;
            helperText.MouseUp -= MagniBorder_MouseUp;

            // SetAdmin is also read by MainView_PreviewKeyDown to choose between animated and
            // immediate stepping.
            helperText.SetAdmin = adm;
            if(adm)
            {
                SetupAdminView();
            }

            // The names joined with a backslash form the Named_Level key. A config is matched by
            // the selected name alone.
            string fTabs = String.Join("\\", tabs2);
            helperText.actDir.Text = "Aktuelle Frontends: " + fTabs;
            aktFrontendsDir = fTabs;
            // Configs are appended in tab order, outer frontend first. This order decides how
            // SetMagnifi numbers the tips. A name with no file adds nothing.
            foreach (var tab in tabs2)
            {
                if (File.Exists(Globals.MainDir + @"Helper\" + tab + ".json"))
                {
                    string json = File.ReadAllText(Globals.MainDir + @"Helper\" + tab + ".json");
                    listHelpers.Add(HelperConfig.FromJson(json));
                }
            }
            RenderMagnifyingGlass();
                helperText.lstNamedFrontends.Items.Clear();

            // The list offers every frontend name as the target of SaveHelps, with the first
            // (outermost) one preselected.
            foreach (var tab in tabs2)
                {
                    helperText.lstNamedFrontends.Items.Add(tab);
                    helperText.lstNamedFrontends.SelectedIndex = 0;
                }
            
            // The first tip is placed without animation. When no file was found, the elements keep
            // whatever layout they already had.
            if(listHelpers.Count >0)
            {
                SetMagnifi(0, false);
            }
        }

        private static void SetMagnifi(int index, bool animated = true)
        {
            // All positions of all configs are put in one list. For example, configs holding 3 and
            // 2 tips give indices 0 to 4, and the counter shows "4" and "5" for index 3.
            List<HelperConfig.HelperPos> allPositions = new List<HelperConfig.HelperPos>();
            listHelpers.ForEach(li => li.Positions.ForEach(po => allPositions.Add(po)));
            // An index past the end leaves the current tip and LastIndex unchanged. A negative
            // index is clamped to the first tip. With no positions at all, every index returns
            // here.
            if (index > allPositions.Count -1 || allPositions.Count == 0)
            {
                return;
            }
            if(index < 0) { index = 0; }
            LastIndex = index;
            currentPos = allPositions[index];
            helperText.helperSiteStart.Text = (index+1) + "";
            helperText.helperSiteEnd.Text = allPositions.Count + "";


            helperText.Headline = currentPos.Headliner;
            helperText.Text = currentPos.Text;

                // A tip with no recorded window size takes the current size, so
                // CalculateThicknessOri returns its values unscaled and never divides by zero.
                if(currentPos.OriginalSizes.Left == 0 && currentPos.OriginalSizes.Top == 0)
                {
                currentPos.OriginalSizes = new Thickness( MainWindow.MainView.ActualWidth, MainWindow.MainView.ActualHeight,0,0);
                }

          

            // The immediate path sets local values and redraws right away. The animated path moves
            // the same six values over AnimTime, and the redraw waits for the margin animation to
            // complete.
            if (animated == false)
            {
                magniBorder.Margin = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.MagniPos);
                magniBorder.Width = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.MagniSize).Left;
                magniBorder.Height = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.MagniSize).Top;

                helperText.Margin = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.TextPos);
                helperText.Width = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.TextSize).Left;
                helperText.Height = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.TextSize).Top;

                RenderMagnifyingGlass();
            }
            else
            {

                ThicknessAnimation ani = new ThicknessAnimation();
                ani.From = magniBorder.Margin;
                ani.To = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.MagniPos);
                ani.Duration = TimeSpan.FromMilliseconds(AnimTime);
                // Only the margin animation of the border reports completion. Its handler redraws
                // the copied image once the border has reached its new place.
                ani.Completed += ThicknessAnimation_Changed;
                magniBorder.SizeChanged += MagniBorder_SizeChanged;
                magniBorder.BeginAnimation(FrameworkElement.MarginProperty, ani);
                ThicknessAnimation ani1 = new ThicknessAnimation();
                ani1.From = helperText.Margin;
                ani1.To = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.TextPos);
                ani1.Duration = TimeSpan.FromMilliseconds(AnimTime);
                helperText.BeginAnimation(FrameworkElement.MarginProperty, ani1);


                DoubleAnimation animW = new DoubleAnimation();
                animW.From = magniBorder.Width;
                animW.To = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.MagniSize).Left;
                animW.Duration = TimeSpan.FromMilliseconds(AnimTime);
                magniBorder.BeginAnimation(FrameworkElement.WidthProperty, animW);

                DoubleAnimation animH = new DoubleAnimation();
                animH.From = magniBorder.Height;
                animH.To = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.MagniSize).Top;
                animH.Duration = TimeSpan.FromMilliseconds(AnimTime);
                magniBorder.BeginAnimation(FrameworkElement.HeightProperty, animH);


                DoubleAnimation animWT = new DoubleAnimation();
                animWT.From = helperText.Width;
                animWT.To = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.TextSize).Left;
                animWT.Duration = TimeSpan.FromMilliseconds(AnimTime);
                helperText.BeginAnimation(FrameworkElement.WidthProperty, animWT);

                DoubleAnimation animHT = new DoubleAnimation();
                animHT.From = helperText.Height;
                animHT.To = CalculateThicknessOri(currentPos.OriginalSizes, currentPos.TextSize).Top;
                animHT.Duration = TimeSpan.FromMilliseconds(AnimTime);
                helperText.BeginAnimation(FrameworkElement.HeightProperty, animHT);




            }
        }

        /// <summary>
        /// Scales a stored pair from the window size it was saved at to the current one. Left and
        /// Top each scale with width and height; Right and Bottom come back as 0. For example, a
        /// margin of (200, 100) saved at 1000×800 becomes (300, 75) in a 1500×600 window. Both
        /// margins and sizes (width in Left, height in Top) go through this.
        /// </summary>
        private static Thickness CalculateThicknessOri(Thickness ori, Thickness cal)
        {

            Thickness currWindowthick = new Thickness(MainWindow.MainView.ActualWidth, MainWindow.MainView.ActualHeight, 0, 0);
            // When the window still has the saved size, the stored value is returned as it is,
            // including Right and Bottom.
            if(ori.Left == currWindowthick.Left && ori.Top == currWindowthick.Top)
            {
                return cal;
            }

            double x = currWindowthick.Left * cal.Left / ori.Left;
            double y = currWindowthick.Top * cal.Top / ori.Top;

            return new Thickness(x,y,0,0);
        }

        private static void MagniBorder_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            
        }

        private static void ThicknessAnimation_Changed(object sender, EventArgs e)
        {
            magniBorder.SizeChanged -= MagniBorder_SizeChanged;
            // The redraw runs after a 10 ms pause on a worker thread and is passed back through
            // the Dispatcher, because RenderMagnifyingGlass reads and sets properties of UI
            // elements that belong to the UI thread.
            System.Threading.Thread thr = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                System.Threading.Thread.Sleep(10);
                MainWindow.MainView.Dispatcher.Invoke(() => { RenderMagnifyingGlass(); });
            }));
            thr.Start();
                    Console.WriteLine("Anim");
        }

        private static void SetupAdminView()
        {
            // Both the border and the text field share one pair of press and release handlers, and
            // the move handler is on the whole window, so a drag keeps following the mouse outside
            // the dragged element.
            magniBorder.MouseDown += MagniBorder_MouseDown;
            magniBorder.MouseUp += MagniBorder_MouseUp;
            MainWindow.MainView.MouseMove += OnMouseMove;

            helperText.MouseDown += MagniBorder_MouseDown;
            helperText.MouseUp += MagniBorder_MouseUp;

            // Unlike the drag handlers, the button handlers are only removed here, so they are
            // swapped rather than added twice.
            helperText.btnSave.MouseDown -= BtnSave_MouseDown;
            helperText.btnSave.MouseDown += BtnSave_MouseDown;
            helperText.btnAdd.MouseDown -= BtnAdd_MouseDown;
            helperText.btnAdd.MouseDown += BtnAdd_MouseDown;
            helperText.btnBack.MouseDown -= BtnBack_MouseDown;
            helperText.btnBack.MouseDown += BtnBack_MouseDown;
            helperText.btnFor.MouseDown -= BtnFor_MouseDown;
            helperText.btnFor.MouseDown += BtnFor_MouseDown;
        }

        private static void BtnFor_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MoveItemInList(false);
        }

        private static void BtnBack_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MoveItemInList(true);
        }

        private static void BtnAdd_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The layout stays where it is. Only the text is reset to placeholders, and the next
            // save appends a new position with that layout to the selected frontend.
            currentPos = null;
            listHelpers.ForEach(x => Console.WriteLine(x.Named));

            helperText.Headline = "Headline";
            helperText.Text = "Text zur Hilfe";

        }


        private static void BtnSave_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Saving happens only on a left press with the right button up.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            if (e.RightButton == MouseButtonState.Pressed)
            {
                return;
            }
            SaveHelps();

        }

        private static void SaveHelps()
        {
            // The target config follows the frontend chosen in the list, not the config that
            // currentPos came from.
            string named = helperText.lstNamedFrontends.SelectedItem.ToString();
            string level = aktFrontendsDir;
            // The config is found by the selected name. When none is found a new one is created
            // with the current tab combination as its level.
            var existingHelperConfig = listHelpers.Find(x => x.Named == named);
            if (existingHelperConfig == null)
            {
                existingHelperConfig = new HelperConfig();
                currentPos = null;
                existingHelperConfig.Named_Level = level;
                existingHelperConfig.Named = named;
               

            }
            if (currentPos == null)
            {
                // Happens after BtnAdd, after a new config was created, or when no tip was loaded.
                // Positions can be null in a config read from a file that lacks that field.
                currentPos = new HelperConfig.HelperPos();
                if (existingHelperConfig.Positions == null)
                    existingHelperConfig.Positions = new List<HelperConfig.HelperPos>();
                existingHelperConfig.Positions.Add(currentPos);

            }

            // Every save records the window size at this moment, so later CalculateThicknessOri
            // calls scale from this size.
            currentPos.OriginalSizes = new Thickness(MainWindow.MainView.ActualWidth, MainWindow.MainView.ActualHeight, 0, 0);
            currentPos.TextPos = helperText.Margin;
            currentPos.TextSize = new Thickness(helperText.Width, helperText.Height, 0, 0);
            currentPos.Text = helperText.Text;
            currentPos.Headliner = helperText.Headline;
            currentPos.MagniPos = magniBorder.Margin;
            currentPos.MagniSize = new Thickness(magniBorder.Width, magniBorder.Height, 0, 0);

            if (!listHelpers.Contains(existingHelperConfig))
                    listHelpers.Add(existingHelperConfig);


            // Every loaded config is rewritten, not only the changed one. Each file is named after
            // its config's Named value and replaces the old file.
            foreach (var helper in listHelpers)
            {

                string json = helper.ToJson();
                System.IO.File.WriteAllText(Globals.MainDir + @"Helper\" + helper.Named + ".json", json);

            }
            // After saving, the tour returns to the first tip without animation, and LastIndex
            // becomes 0.
            SetMagnifi(0, false);

        }

        private static void NextTip()
        {
            SetMagnifi(LastIndex+1, true);
        }
        private static void LastTip()
        {
            SetMagnifi(LastIndex-1, true);
        }

        private static void MainView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape only hides the overlay. The key handler stays attached and arrows still
            // change the hidden tip.
            if (e.Key == Key.Escape)
            {
                CyribexHelperGrid.Visibility = Visibility.Collapsed;
            }
            if (helperText.SetAdmin == false)
            {
                if (e.Key == Key.Left)
                {
                    LastTip();
                }
                if (e.Key == Key.Right)
                {
                    NextTip();
                }
            } else
            {
                // In admin mode arrow keys place the tip immediately, so the layout can be edited
                // without waiting for an animation.
                if (e.Key == Key.Left)
                {
                    SetMagnifi(LastIndex - 1, false);
                }
                if (e.Key == Key.Right)
                {
                    SetMagnifi(LastIndex + 1, false);
                }
            }
        }

        private static void MagniBorder_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isDragging)
            {
                isDragging = false;
                lastClickedElement.ReleaseMouseCapture();
            }
        }

        private static void MagniBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts a drag. The sender is kept so that move and release act
            // on the element that was pressed.
            if (e.ChangedButton == MouseButton.Left)
            {
                lastClickedElement = sender as FrameworkElement;
                isDragging = true;
                // The position is taken relative to the window root, so later deltas do not change
                // as the dragged element itself moves.
                startPoint = e.GetPosition(null);
                lastClickedElement.CaptureMouse();
            }
        }

        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                Point currentPoint = e.GetPosition(null);
                // startPoint is reset after each move, so delta is only the step since the last
                // event. For example, moving from (100,100) to (105,98) adds 5 to the left margin
                // and subtracts 2 from the top margin.
                Vector delta = currentPoint - startPoint;


                // While Left Ctrl is held, the same delta changes width and height instead of the
                // margin, with 10 as the smallest size. A resized border also resizes the
                // rectangle that shows the image.
                if (System.Windows.Input.Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    lastClickedElement.Width += delta.X;
                    if(lastClickedElement.Width < 10)
                    {
                        lastClickedElement.Width = 10;
                    }
                    lastClickedElement.Height += delta.Y;
                    if (lastClickedElement.Height < 10)
                    {
                        lastClickedElement.Height = 10;
                    }
                    if (lastClickedElement == magniBorder)
                    {
                        magnifyingGlass.Width = magniBorder.Width;
                        magnifyingGlass.Height = magniBorder.Height;
                    }
                    Console.WriteLine(lastClickedElement.Height);
                    RenderMagnifyingGlass();
                    startPoint = currentPoint;
                    return;
                }
                // Right and Bottom margins are set to 0, so the element is placed only by its Left
                // and Top values.
                Thickness newMargin = new Thickness(lastClickedElement.Margin.Left + delta.X, lastClickedElement.Margin.Top + delta.Y, 0, 0);

                lastClickedElement.Margin = newMargin;
                startPoint = currentPoint;
                RenderMagnifyingGlass();

            }
        }



        public static void RenderMagnifyingGlass()
        {

            // The border's margin is used as a position inside mainGrid, and its size as the size
            // of the copied region. The copy is 1:1 because the Viewbox and the drawn rectangle
            // have the same size.
            double x = magniBorder.Margin.Left;
            double y = magniBorder.Margin.Top;
            double width = magniBorder.Width;
            double height = magniBorder.Height;
            magnifyingGlass.Width = magniBorder.Width;
            magnifyingGlass.Height = magniBorder.Height;
            DrawingVisual drawingVisual = new DrawingVisual();


            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
            


                // A VisualBrush follows the live content of mainGrid. Rendering it into a bitmap
                // freezes the region as it looks at this moment, so the image changes only when
                // this method runs again.
                VisualBrush brush = new VisualBrush(mainGrid);
                brush.TileMode = TileMode.Tile;
                brush.ViewboxUnits = BrushMappingMode.Absolute;
                brush.Viewbox = new Rect(x, y, width, height);
              
                dc.DrawRectangle(brush, null, new Rect(0, 0, width, height));
            }

            // Width and height are truncated to whole pixels, for example 120.7 becomes 120, and
            // the bitmap uses 96 dpi, so one pixel matches one device-independent unit.
            RenderTargetBitmap rtb = new RenderTargetBitmap((int)width, (int)height, 96, 96, PixelFormats.Pbgra32);
            rtb.Render(drawingVisual);

            magnifyingGlass.Fill = new ImageBrush(rtb);
            magnifyingGlass.Stretch = System.Windows.Media.Stretch.Fill;

        }

        private static void MoveItemInList(bool backward)
        {
            // Reordering works within the config that holds the current tip. It moves the tip one
            // place in that config's list and then saves, which also writes the current on-screen
            // layout into that tip.
            if (currentPos == null) return;
            var hp = listHelpers.Find(x => x.Positions.Contains(currentPos));
            if (hp == null)
                return;
            int index = 0;
            if (backward == true)
            {
                index = hp.Positions.IndexOf(currentPos) - 1;
            } else
            {
                index = hp.Positions.IndexOf(currentPos) + 1;
            }
            // At either end of the list the request is ignored and nothing is saved.
            if(index < 0) { return; }
            if(index > hp.Positions.Count - 1) { return; }
            // Removing and then inserting at the neighbouring index swaps the tip with its
            // neighbour. For example, in [A,B,C] moving B forward gives index 2, and the list
            // becomes [A,C,B].
            hp.Positions.RemoveAt(hp.Positions.IndexOf(currentPos));
            hp.Positions.Insert(index, currentPos);
            SaveHelps();
        }

        /// <summary>
        /// Walks a tab control depth first and returns the selected tabs, each parent before the
        /// tabs nested in it. Nested controls are searched only below the selected tab, so the
        /// result follows the path of selected tabs.
        /// </summary>
        static List<CustomTabItem> IterateTabControl(CustomTabControl tabControl)
        {
            List<CustomTabItem> tabs = new List<CustomTabItem>();


            foreach (var item in tabControl.Items)
            {
                CustomTabItem tabItem = item as CustomTabItem;
                if (tabItem != null)
                {
                    CustomTabItem ctrItem = item as CustomTabItem;
                    // A tab counts when it is visible or carries the "TAB-Vis" tag. That tag is
                    // set on tabs copied from a plain TabControl, which are not on screen and so
                    // have IsVisible false.
                    if (ctrItem.IsSelected == true && ((ctrItem.IsVisible == true) || (ctrItem.Tag?.ToString() == "TAB-Vis")))
                    {

                        tabs.Add(ctrItem);

                        // Innere TabControls rekursiv durchsuchen
                        CustomTabControl innerTabControl = FindTabControlInTabItem(tabItem);
                        if (innerTabControl != null)
                        {
                            tabs.AddRange(IterateTabControl(innerTabControl));
                        }

                        UserControl userControl = tabItem.Content as UserControl;
                        if (userControl != null)
                        {
                            CustomTabControl innerTabControl1 = FindTabControlInUserControl(userControl);
                            if (innerTabControl1 != null)
                            {
                                tabs.AddRange(IterateTabControl(innerTabControl1));
                            }
                        }
                    }

                }
                else
                {
                    // A plain TabItem is not added to the list. Only a UserControl in its content
                    // is searched for further tab controls, and this happens whether or not the
                    // item is selected.
                    TabItem tabItem1 = item as TabItem;
                    if (tabItem1 != null)
                    {
                        CustomTabItem ctrItem = item as CustomTabItem;
                        if(ctrItem != null && ctrItem.IsSelected == true)
                        {
                            if ((ctrItem.IsVisible == true) || (ctrItem.Tag.ToString() == "TAB-Vis"))
                            {
                                tabs.Add(ctrItem);
                            }
                        }


                        // Innere TabControls rekursiv durchsuchen
                        CustomTabControl innerTabControl = ctrItem != null ? FindTabControlInTabItem(ctrItem) : null;
                        if (innerTabControl != null)
                        {
                            tabs.AddRange(IterateTabControl(innerTabControl));
                        }

                        UserControl userControl = tabItem1.Content as UserControl;
                        if (userControl != null)
                        {
                            CustomTabControl innerTabControl1 = FindTabControlInUserControl(userControl);
                            if (innerTabControl1 != null)
                            {
                                tabs.AddRange(IterateTabControl(innerTabControl1));
                            }
                        }
                    }
                }
            }

            return tabs;
        }

        static CustomTabControl FindTabControlInTabItem(CustomTabItem tabItem)
        {
            // The content is checked in turn: a tab control directly, a ScrollViewer holding a
            // Grid, then a Grid. Inside a Grid the first child that matches decides the result.
            CustomTabControl ctrl = tabItem.Content as CustomTabControl;
            if (ctrl != null)
            {
                return ctrl;
            }
            TabControl nctrl = tabItem.Content as TabControl;
            if (nctrl != null)
            {
                return nctrl as CustomTabControl;
            }
            // Inside the scrolled Grid, the first UserControl found is searched and its result is
            // returned, even when that result is null.
            ScrollViewer sViewer = tabItem.Content as ScrollViewer;
            if (sViewer != null)
            {


                Grid dynamicGrid = sViewer.Content as Grid;
                if (dynamicGrid != null)
                {
                    foreach (UIElement child in dynamicGrid.Children)
                    {

                        UserControl userControl = child as UserControl;
                        if (userControl != null)
                        {
                            return FindTabControlInUserControl(userControl);
                        }

                    }
                }

            }
            // Only the first child of the Grid is examined. A UserControl is searched, and any
            // other element is passed to FindTabControlInChild if it has a Children property.
            var grid = tabItem.Content as Grid;
            if (grid != null)
            {
                foreach (UIElement child in grid.Children)
                {
                    UserControl userControl = child as UserControl;
                    if (userControl != null)
                    {
                        return FindTabControlInUserControl(userControl);
                    } else
                    {
                        return child.GetType().GetProperty("Children") != null ? FindTabControlInChild(child) : null;
                    }
                }
            }


            return null;
        }

        /// <summary>
        /// Takes a dynamic panel and returns the first TabControl among its children. A plain
        /// TabControl is turned into a new CustomTabControl so that IterateTabControl can walk it.
        /// </summary>
        static CustomTabControl FindTabControlInChild(dynamic fr)
        {
          
                if (fr.Children != null)
                {
                    foreach (var child in fr.Children)
                    {
                        TabControl tabControl = child as TabControl;
                        if (tabControl != null)
                        {
                            var customTabControl = tabControl as CustomTabControl;
                            if (customTabControl == null)
                            {
                            // The copy gets the headers, contents and selection of the original
                            // items. Visibility is passed on through the "TAB-Vis" tag, because
                            // the copy is never shown itself.
                            customTabControl = new CustomTabControl();
                            customTabControl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                                // Erstelle ein CustomTabControl aus dem vorhandenen TabControl
                                foreach (TabItem tabItem in tabControl.Items)
                            {
                                CustomTabItem customTabItem = new CustomTabItem();
                                customTabItem.Content = tabItem.Content;
                                customTabItem.Header = tabItem.Header;
                                customTabItem.IsSelected = tabItem.IsSelected;
                               
                                if (tabItem.IsVisible == true)
                                    customTabItem.Tag = "TAB-Vis"; 

                                customTabControl.Items.Add(customTabItem);
                            }
                                customTabControl.Margin = tabControl.Margin;
                                customTabControl.Height = tabControl.Height;
                                customTabControl.Width = tabControl.Width;

                            }
                            return customTabControl;
                        }
                    }
                }
            return null;
        }

        /// <summary>
        /// Looks only at the children of a Grid that is the UserControl's content and returns the
        /// first tab control there, converting a plain TabControl the same way as
        /// FindTabControlInChild.
        /// </summary>
        static CustomTabControl FindTabControlInUserControl(UserControl userControl)
        {
            Grid grid = userControl.Content as Grid;
            if (grid != null)
            {
                foreach (UIElement child in grid.Children)
                {
                    CustomTabControl tabControl = child as CustomTabControl;
                    if (tabControl != null)
                    {
                        return tabControl;
                    }
                    TabControl neutral = child as TabControl;
                    if (neutral != null)
                    {
                        var customTabControl = neutral as CustomTabControl;
                        if(customTabControl == null)
                        {
                            customTabControl = new CustomTabControl();
                            customTabControl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                            // Erstelle ein CustomTabControl aus dem vorhandenen TabControl
                            foreach (TabItem tabItem in neutral.Items)
                            {
                                CustomTabItem customTabItem = new CustomTabItem();
         
                                customTabItem.Content = tabItem.Content;
                                customTabItem.Header = tabItem.Header;
                                customTabItem.IsSelected = tabItem.IsSelected;
                                if (tabItem.IsVisible == true)
                                    customTabItem.Tag = "TAB-Vis";

                                customTabControl.Items.Add(customTabItem);
                            }
                            customTabControl.Margin = neutral.Margin;
                            customTabControl.Height = neutral.Height;
                            customTabControl.Width = neutral.Width;

                        }
                    return customTabControl;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// One config per frontend name, loaded in tab order by Init and extended by SaveHelps.
        /// This list is the only source for the tips SetMagnifi shows.
        /// </summary>
        private static List<HelperConfig> listHelpers = new List<HelperConfig>();

        /// <summary>
        /// Serialized with Json.NET, one object per file. Named is both the lookup key and the file
        /// name, and the order of Positions is the order of the tips.
        /// </summary>
        private class HelperConfig
        {
            public string Named { get; set; }
            public string Named_Level { get; set; }
            public List<HelperPos> Positions { get; set; }
            public string ToJson() => JsonConvert.SerializeObject(this);

            public static HelperConfig FromJson(string input) => JsonConvert.DeserializeObject<HelperConfig>(input);
            /// <summary>
            /// Each Thickness here stores a pair of numbers in Left and Top. Positions hold
            /// margins. OriginalSizes holds the window width and height at save time. MagniSize and
            /// TextSize hold width and height.
            /// </summary>
            public class HelperPos
            {
                public Thickness OriginalSizes { get; set; }
                public Thickness MagniPos { get; set; }
                public Thickness MagniSize { get; set; }


                public Thickness TextPos { get; set; }
                public Thickness TextSize { get; set; }

                public string Text { get; set; }
                public string Headliner { get; set; }
            }
        }
    }
}
