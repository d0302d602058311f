/*
 * Picks a row style for a grid item from boolean flags on the item and looks the named style up in
 * the container's resources. Typed properties are found by reflection and read through dynamic.
 * Items whose text form contains JSON-style keys are read the same way, each inside its own try
 * block, so a failed read is only logged and the next check runs. The first flag that is true
 * wins, in the order yellow, red, green, light green, done and bold, with isNormal as the
 * fallback.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Reflection;

namespace KostenberechnungWPF.Controls
{
    public class GridRowStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            try
            {
                // Only a FrameworkElement can look up resources, so any other container throws
                // into the outer catch and gets null.
                FrameworkElement fe = container as FrameworkElement;

                if (fe == null)
                    throw new ArgumentOutOfRangeException("container");

                // Placeholder rows get no style. A null item throws on this line and also ends in
                // the outer catch, which returns null.
                if (item.ToString().Contains("Placehold")) return null;

                PropertyInfo onlyBoldObject = item.GetType().GetProperty("IsBold");
                PropertyInfo yellowObject = item.GetType().GetProperty("IsYellow");
                PropertyInfo greenObject = item.GetType().GetProperty("IsGreen");
                PropertyInfo redObject = item.GetType().GetProperty("IsRed");
                PropertyInfo checkedObject = item.GetType().GetProperty("Erledigt");

                if (item != null && yellowObject != null)
                {
                    if (((dynamic)item).IsYellow)
                        return fe.TryFindResource("isYellow") as Style;
                }
                if (item != null && redObject != null)
                {
                    // IsRed may be nullable, and null counts as not red. For example, an item with
                    // IsYellow false and IsRed true returns isRed before any green or bold check.
                    if (((dynamic)item).IsRed != null)
                    {
                        if ((bool)((dynamic)item).IsRed)
                            return fe.TryFindResource("isRed") as Style;
                    }
                }
                try
                {
                    // This matches items whose ToString output contains the quoted key followed by
                    // a colon, as serialized JSON does. The flag is then read dynamically and must
                    // convert to bool.
                    if (item.ToString().Contains("\"IsYellow\":"))
                    {
                        if ((bool)((dynamic)item).IsYellow)
                            return fe.TryFindResource("isYellow") as Style;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                try
                {
                    if (item.ToString().Contains("\"IsRed\":"))
                    {
                        if ((bool)((dynamic)item).IsRed)
                            return fe.TryFindResource("isRed") as Style;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                try
                {
                    if (item.ToString().Contains("\"IsGreen\":"))
                    {
                        if ((bool)((dynamic)item).IsGreen)
                            return fe.TryFindResource("isGreen") as Style;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                try
                {
                    if (item.ToString().Contains("\"IsLightGreen\":"))
                    {
                        if ((bool)((dynamic)item).IsLightGreen)
                            return fe.TryFindResource("isLightGreen") as Style;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                if (item != null && checkedObject != null)
                {
                    // Erledigt must be a bool. Any other value throws into the outer catch, so the
                    // row gets no style instead of isNormal.
                    if (((dynamic)item).Erledigt) return fe.TryFindResource("isErledigt") as Style;
                }

                if (item != null && onlyBoldObject != null)
                {
                    if(((dynamic)item).IsBold) return fe.TryFindResource("isBold") as Style;
                    // Any item with an IsBold property gets either isBold or isNormal here. The
                    // fallback below therefore only covers items without that property.
                    return fe.TryFindResource("isNormal") as Style;
                }
                return fe.TryFindResource("isNormal") as Style;
            }
            catch (Exception ex)
            {
                // Any unhandled failure returns null, which leaves the row without a selected
                // style.
                Console.WriteLine(ex.Message);
                Console.WriteLine("Style nicht gefunden!");
                return null;
            }
        }
    }
}
