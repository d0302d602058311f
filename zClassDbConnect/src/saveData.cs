/*
 * A mutable property bag describing a save: an identifier object starting at 0, a list of elements
 * to save, type and result strings, a value and a count.
 */
using System.Collections.Generic;

namespace zClassDbConnect
{
	public class saveData
	{
		private object ag = 0;
		public object AufGw_ID { get { return ag; } set { ag = value; } }
		private List<object> sa = new List<object>(); public List<object> ListSaveElements { get { return sa; } set { sa = value; } }
		private string st = null; public string saveType { get { return st; } set { st = value; } }
		private string re = null; public string result { get { return re; } set { re = value; } }
		public object Value { get; set; }
		public int Count { get; set; }
	}
}
