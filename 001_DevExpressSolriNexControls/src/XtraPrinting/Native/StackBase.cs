/*
 * Keeps objects in last-in, first-out order, with the end of the ArrayList as the top.
 */
namespace DevExpress.SolriNex.Controls.XtraPrinting.Native{
	using System.Collections;
	using DevExpress.SolriNex.Controls.XtraPrinting;

	internal class StackBase{
		protected ArrayList list = new ArrayList();
		public StackBase() {
		}
		public int Count { get { return list.Count; } }
		public bool IsEmpty { get { return Count == 0; } }
		protected int LastIndex { get { return list.Count - 1; } }
		public object Peek() {
			// On an empty stack LastIndex is -1, so this throws ArgumentOutOfRangeException and
			// Pop removes nothing.
			return list[LastIndex];
		}
		public object Pop() {
			object result = Peek();
			list.RemoveAt(LastIndex);
			return result;
		}
		public void Push(object obj) {
			list.Add(obj);
		}
		public void Clear() {
			list.Clear();
		}
	}
}
