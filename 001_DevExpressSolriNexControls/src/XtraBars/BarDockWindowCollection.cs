/*
 * Keeps an ordered list of BarDockWindow objects with no duplicates and raises CollectionChanged
 * after public adds, removes and clears. Add, Remove and Clear go through CollectionBase's List,
 * so the OnInsertComplete, OnRemoveComplete and OnClearComplete hooks run and raise the event. The
 * internal methods write InnerList directly, which skips those hooks, so they change the contents
 * without any notification. The string indexer finds a window by a linear search on Name.
 */
namespace DevExpress.SolriNex.Controls.XtraBars {
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;

    // <summary>
    //    A strongly-typed collection of DevExpress.SolriNex.Controls.XtraBars.BarDockWindow objects.
    // </summary>
    public class BarDockWindowCollection : System.Collections.CollectionBase {
        /// <summary>
        /// Multicast delegate behind the CollectionChanged event; it stays null until a handler is
        /// added.
        /// </summary>
        CollectionChangeEventHandler onChange = null;
        public event CollectionChangeEventHandler CollectionChanged {
            add { onChange += value; }
            remove { onChange -= value; }
        }
        public bool Contains(BarDockWindow window) {
            return List.Contains(window);
        }
        /// <summary>
        ///    Gets a BarDockWindow class instance at the specified index.
        /// </summary>
        [DescriptionAttribute("Gets or sets a BarDockWindow class instance at the specified index.")]
        public virtual BarDockWindow this[int index] {
            get { return List[index] as BarDockWindow; }
        }
        /// <summary>
        ///    Gets a BarDockWindow class instance with the specified name.
        /// </summary>
        [DescriptionAttribute("Gets or sets a BarDockWindow class instance at the specified index.")]
        public virtual BarDockWindow this[string name] {
            get {
                // Returns the first window whose Name equals name, or null when none match, so of
                // several windows sharing a name only the earliest is reachable.
                foreach(BarDockWindow w in this) {
                    if(w.Name == name) return w;
                }
                return null;
            }
        }
        public int IndexOf(BarDockWindow window) {
            return List.IndexOf(window);
        }
        public void AddRange(BarDockWindow[] windows) {
            // Each element goes through Add, so windows already present are skipped and every new
            // one raises its own Add notification.
            for(int i = 0; i < windows.Length; i++)
                Add(windows[i]);
        }
        protected override void OnClear() {
            // An empty collection returns early, but CollectionBase still calls OnClearComplete
            // afterwards, so a Refresh event is raised anyway.
            if(Count == 0) return;
            base.OnClear();
            // Removing from the end keeps the remaining indices valid, and each RemoveAt raises
            // its own Remove event before the final Refresh.
            for(int i = Count - 1; i >= 0; i--) RemoveAt(i);
        }
        public void Add(BarDockWindow window) {
            // A window already in the list is ignored and raises no event.
            if(Contains(window)) return;
            List.Add(window);
        }
        public void Remove(BarDockWindow window) {
            // An absent window is ignored and raises no event.
            if(!Contains(window)) return;
            List.Remove(window);
        }
        protected override void OnClearComplete() {
            base.OnClearComplete();
            OnChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
        }
        protected override void OnInsertComplete(int index, object val) {
            base.OnInsertComplete(index, val);
            OnChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, val));
        }
        protected override void OnRemoveComplete(int index, object val) {
            base.OnRemoveComplete(index, val);
            OnChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, val));
        }
        protected virtual void OnChanged(CollectionChangeEventArgs e) {
            if(onChange != null)
                onChange(this, e);
        }
        internal void InternalAdd(BarDockWindow window) {
            if(Contains(window)) return;
            InnerList.Add(window);
        }
        internal void InternalRemove(BarDockWindow window) {
            InnerList.Remove(window);
        }
        internal void InternalClear() {
            InnerList.Clear();
        }
        /// <summary>
        /// Swaps two entries instead of shifting them, so [A,B,C] with A moved to index 2 becomes
        /// [C,B,A]. It does nothing when the window is absent, is already at newIndex, or newIndex
        /// is -1 or past the last item.
        /// </summary>
        internal void InternalMove(BarDockWindow window, int newIndex) {
            int index = IndexOf(window);
            if(index == newIndex || index == -1 || newIndex == -1 || newIndex > Count - 1) return;
            object item = InnerList[index];
            InnerList[index] = InnerList[newIndex];
            InnerList[newIndex] = item;
        }
    }
}
