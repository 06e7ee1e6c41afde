/*
 * Runs a tray-only program: the form starts minimized at 2×2 pixels with no control box, so the
 * notify icon and its context menu are the whole user interface. Timer1 checks the process list
 * every second and ends the program once the player's own process shows up, and LaunchnDVD is the
 * single path that starts that player, guarded by the nDVDStarting flag. The function-key launch
 * choice is persisted with the VB registry settings API; each Ctrl+Shift+F menu handler writes it
 * and then calls CtrlKeys, which re-reads it so exactly one item in that submenu is checked. Every
 * designer-built component is held by a property whose setter detaches event handlers from the old
 * instance and attaches them to the new one, so InitializeComponent's assignments are what wire
 * the events.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;

namespace nDVDControl
{
    public partial class frmnDVDcontrol : Form
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for COM-based parts
        /// such as the notify icon and shell calls.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Application.Run shows the form and blocks in the message loop until the application
            // exits. Timer1, EndApp and the menu handlers all run on this thread.
            Application.Run(new frmnDVDcontrol());
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // The components container owns both timers and the notify icon, because
            // InitializeComponent passes it to their constructors. Disposing it stops the timers
            // and removes the tray icon. It is null until InitializeComponent has run, hence the
            // check.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The setter follows one pattern used by every component property here. It unhooks Tick
        /// from the old timer before replacing it, so a reassigned timer never keeps firing into
        /// this form. It then hooks Tick on the new timer. Assigning null simply detaches the
        /// handler.
        /// </summary>
        internal virtual Timer Timer1
        {
            get
            {
                return _Timer1;
            }
            // Synchronized locks the form instance for the duration of the setter, so two threads
            // cannot interleave the detach and attach steps on the same field.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_Timer1 != null)
                {
                    _Timer1.Tick -= Timer1_Tick;
                }
                _Timer1 = value;
                // Only a non-null timer gets the handler. InitializeComponent enables this timer
                // with a 1000 ms interval, so polling starts as soon as the form is built.
                if (_Timer1 != null)
                {
                    _Timer1.Tick += Timer1_Tick;
                }
            }
        }

        /// <summary>
        /// AccessedThroughProperty ties this private backing field to the MenuItem28 property, so
        /// designers and reflection treat the two as one member. Code should assign through the
        /// property, not the field, or the Click handler will not be attached.
        /// </summary>
        [AccessedThroughProperty("MenuItem28")]
        private MenuItem _MenuItem28;
        [AccessedThroughProperty("MenuItem12")]
        private MenuItem _MenuItem12;
        /// <summary>
        /// Popup is wired on every assignment. Its handler is empty, so opening the menu currently
        /// changes nothing, but the hook is kept in place by this setter.
        /// </summary>
        internal virtual ContextMenu ContextMenu1
        {
            get
            {
                return _ContextMenu1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_ContextMenu1 != null)
                {
                    _ContextMenu1.Popup -= ContextMenu1_Popup;
                }
                _ContextMenu1 = value;
                if (_ContextMenu1 != null)
                {
                    _ContextMenu1.Popup += ContextMenu1_Popup;
                }
            }
        }
        /// <summary>
        /// This item is the first entry and is marked DefaultItem in InitializeComponent, which
        /// draws it in bold at the top of the tray menu.
        /// </summary>
        internal virtual MenuItem MenuItem2
        {
            get
            {
                return _MenuItem2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem2 != null)
                {
                    _MenuItem2.Click -= MenuItem2_Click;
                }
                _MenuItem2 = value;
                if (_MenuItem2 != null)
                {
                    _MenuItem2.Click += MenuItem2_Click;
                }
            }
        }
        [AccessedThroughProperty("MenuItem7")]
        private MenuItem _MenuItem7;
        [AccessedThroughProperty("MenuItem19")]
        private MenuItem _MenuItem19;
        /// <summary>
        /// No Click handler is attached because this item only opens a submenu. InitializeComponent
        /// gives it MenuItem4, MenuItem5 and MenuItem6 as the three insertion-behaviour choices.
        /// </summary>
        internal virtual MenuItem MenuItem3
        {
            get
            {
                return _MenuItem3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MenuItem3 = value;
            }
        }
        /// <summary>
        /// InitializeComponent sets this item Checked at start, so the first insertion choice
        /// appears selected before any saved preference is applied.
        /// </summary>
        internal virtual MenuItem MenuItem4
        {
            get
            {
                return _MenuItem4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem4 != null)
                {
                    _MenuItem4.Click -= MenuItem4_Click;
                }
                _MenuItem4 = value;
                if (_MenuItem4 != null)
                {
                    _MenuItem4.Click += MenuItem4_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem5
        {
            get
            {
                return _MenuItem5;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem5 != null)
                {
                    _MenuItem5.Click -= MenuItem5_Click;
                }
                _MenuItem5 = value;
                if (_MenuItem5 != null)
                {
                    _MenuItem5.Click += MenuItem5_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem6
        {
            get
            {
                return _MenuItem6;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem6 != null)
                {
                    _MenuItem6.Click -= MenuItem6_Click;
                }
                _MenuItem6 = value;
                if (_MenuItem6 != null)
                {
                    _MenuItem6.Click += MenuItem6_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem1
        {
            get
            {
                return _MenuItem1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem1 != null)
                {
                    _MenuItem1.Click -= MenuItem1_Click;
                }
                _MenuItem1 = value;
                if (_MenuItem1 != null)
                {
                    _MenuItem1.Click += MenuItem1_Click;
                }
            }
        }
        /// <summary>
        /// This is a separator ("-") in the tray menu, so it needs no Click handler.
        /// </summary>
        internal virtual MenuItem MenuItem13
        {
            get
            {
                return _MenuItem13;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MenuItem13 = value;
            }
        }
        /// <summary>
        /// This item starts Checked in InitializeComponent. Its Click handler is attached here,
        /// like the other actionable items.
        /// </summary>
        internal virtual MenuItem MenuItem12
        {
            get
            {
                return _MenuItem12;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem12 != null)
                {
                    _MenuItem12.Click -= MenuItem12_Click;
                }
                _MenuItem12 = value;
                if (_MenuItem12 != null)
                {
                    _MenuItem12.Click += MenuItem12_Click;
                }
            }
        }
        /// <summary>
        /// This is another separator, placed between the startup toggle and the link items.
        /// </summary>
        internal virtual MenuItem MenuItem7
        {
            get
            {
                return _MenuItem7;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MenuItem7 = value;
            }
        }
        internal virtual MenuItem MenuItem10
        {
            get
            {
                return _MenuItem10;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem10 != null)
                {
                    _MenuItem10.Click -= MenuItem10_Click;
                }
                _MenuItem10 = value;
                if (_MenuItem10 != null)
                {
                    _MenuItem10.Click += MenuItem10_Click;
                }
            }
        }
        /// <summary>
        /// This is a separator before the help and about entries, so it has no Click handler.
        /// </summary>
        internal virtual MenuItem MenuItem11
        {
            get
            {
                return _MenuItem11;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MenuItem11 = value;
            }
        }
        internal virtual MenuItem MenuItem8
        {
            get
            {
                return _MenuItem8;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem8 != null)
                {
                    _MenuItem8.Click -= MenuItem8_Click;
                }
                _MenuItem8 = value;
                if (_MenuItem8 != null)
                {
                    _MenuItem8.Click += MenuItem8_Click;
                }
            }
        }
        /// <summary>
        /// The icon has two mouse events, MouseDown and MouseUp. Both are detached from the old
        /// instance and attached to the new one in pairs, so a replaced icon leaves no stray
        /// subscription. InitializeComponent gives the icon ContextMenu1 and makes it visible.
        /// </summary>
        internal virtual NotifyIcon NotifyIcon1
        {
            get
            {
                return _NotifyIcon1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_NotifyIcon1 != null)
                {
                    _NotifyIcon1.MouseDown -= NotifyIcon1_MouseDown;
                    _NotifyIcon1.MouseUp -= NotifyIcon1_MouseUp;
                }
                _NotifyIcon1 = value;
                if (_NotifyIcon1 != null)
                {
                    _NotifyIcon1.MouseDown += NotifyIcon1_MouseDown;
                    _NotifyIcon1.MouseUp += NotifyIcon1_MouseUp;
                }
            }
        }
        [AccessedThroughProperty("MenuItem34")]
        private MenuItem _MenuItem34;
        [AccessedThroughProperty("MenuItem35")]
        private MenuItem _MenuItem35;
        internal virtual MenuItem MenuItem14
        {
            get
            {
                return _MenuItem14;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem14 != null)
                {
                    _MenuItem14.Click -= MenuItem14_Click;
                }
                _MenuItem14 = value;
                if (_MenuItem14 != null)
                {
                    _MenuItem14.Click += MenuItem14_Click;
                }
            }
        }
        [AccessedThroughProperty("MenuItem4")]
        private MenuItem _MenuItem4;
        [AccessedThroughProperty("MenuItem14")]
        private MenuItem _MenuItem14;
        [AccessedThroughProperty("MenuItem23")]
        private MenuItem _MenuItem23;
        /// <summary>
        /// Tick is wired here, but InitializeComponent only sets a 5000 ms Interval and never sets
        /// Enabled. Because Timer defaults to disabled, this timer fires only after some code
        /// enables it.
        /// </summary>
        internal virtual Timer Timer2
        {
            get
            {
                return _Timer2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_Timer2 != null)
                {
                    _Timer2.Tick -= Timer2_Tick;
                }
                _Timer2 = value;
                if (_Timer2 != null)
                {
                    _Timer2.Tick += Timer2_Tick;
                }
            }
        }
        [AccessedThroughProperty("MenuItem3")]
        private MenuItem _MenuItem3;
        /// <summary>
        /// This is the submenu parent for the delay choices MenuItem15 through MenuItem20, which
        /// InitializeComponent labels 1, 3, 5, 10, 15 and 30 seconds.
        /// </summary>
        internal virtual MenuItem MenuItem9
        {
            get
            {
                return _MenuItem9;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MenuItem9 = value;
            }
        }
        internal virtual MenuItem MenuItem15
        {
            get
            {
                return _MenuItem15;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem15 != null)
                {
                    _MenuItem15.Click -= MenuItem15_Click;
                }
                _MenuItem15 = value;
                if (_MenuItem15 != null)
                {
                    _MenuItem15.Click += MenuItem15_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem16
        {
            get
            {
                return _MenuItem16;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem16 != null)
                {
                    _MenuItem16.Click -= MenuItem16_Click;
                }
                _MenuItem16 = value;
                if (_MenuItem16 != null)
                {
                    _MenuItem16.Click += MenuItem16_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem17
        {
            get
            {
                return _MenuItem17;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem17 != null)
                {
                    _MenuItem17.Click -= MenuItem17_Click;
                }
                _MenuItem17 = value;
                if (_MenuItem17 != null)
                {
                    _MenuItem17.Click += MenuItem17_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem18
        {
            get
            {
                return _MenuItem18;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem18 != null)
                {
                    _MenuItem18.Click -= MenuItem18_Click;
                }
                _MenuItem18 = value;
                if (_MenuItem18 != null)
                {
                    _MenuItem18.Click += MenuItem18_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem19
        {
            get
            {
                return _MenuItem19;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem19 != null)
                {
                    _MenuItem19.Click -= MenuItem19_Click;
                }
                _MenuItem19 = value;
                if (_MenuItem19 != null)
                {
                    _MenuItem19.Click += MenuItem19_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem20
        {
            get
            {
                return _MenuItem20;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem20 != null)
                {
                    _MenuItem20.Click -= MenuItem20_Click;
                }
                _MenuItem20 = value;
                if (_MenuItem20 != null)
                {
                    _MenuItem20.Click += MenuItem20_Click;
                }
            }
        }
        [AccessedThroughProperty("MenuItem10")]
        private MenuItem _MenuItem10;
        [AccessedThroughProperty("MenuItem21")]
        private MenuItem _MenuItem21;
        internal virtual MenuItem MenuItem21
        {
            get
            {
                return _MenuItem21;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem21 != null)
                {
                    _MenuItem21.Click -= MenuItem21_Click;
                }
                _MenuItem21 = value;
                if (_MenuItem21 != null)
                {
                    _MenuItem21.Click += MenuItem21_Click;
                }
            }
        }
        /// <summary>
        /// This submenu holds, in order, twelve Ctrl+Shift+F1..F12 items (MenuItem24..MenuItem35),
        /// separator MenuItem36 and the "off" item MenuItem23. Those items are exactly the ones
        /// CtrlKeys keeps in a one-checked state.
        /// </summary>
        internal virtual MenuItem MenuItem22
        {
            get
            {
                return _MenuItem22;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MenuItem22 = value;
            }
        }
        /// <summary>
        /// This is the "turn off" entry at index 13 of the function-key submenu. CtrlKeys checks it
        /// when the saved key is empty.
        /// </summary>
        internal virtual MenuItem MenuItem23
        {
            get
            {
                return _MenuItem23;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem23 != null)
                {
                    _MenuItem23.Click -= MenuItem23_Click;
                }
                _MenuItem23 = value;
                if (_MenuItem23 != null)
                {
                    _MenuItem23.Click += MenuItem23_Click;
                }
            }
        }
        /// <summary>
        /// MenuItem24 through MenuItem35 map in order to F1 through F12. For example, MenuItem28 at
        /// submenu index 4 is Ctrl+Shift+F5, and its handler saves "F5".
        /// </summary>
        internal virtual MenuItem MenuItem24
        {
            get
            {
                return _MenuItem24;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem24 != null)
                {
                    _MenuItem24.Click -= MenuItem24_Click;
                }
                _MenuItem24 = value;
                if (_MenuItem24 != null)
                {
                    _MenuItem24.Click += MenuItem24_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem25
        {
            get
            {
                return _MenuItem25;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem25 != null)
                {
                    _MenuItem25.Click -= MenuItem25_Click;
                }
                _MenuItem25 = value;
                if (_MenuItem25 != null)
                {
                    _MenuItem25.Click += MenuItem25_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem26
        {
            get
            {
                return _MenuItem26;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem26 != null)
                {
                    _MenuItem26.Click -= MenuItem26_Click;
                }
                _MenuItem26 = value;
                if (_MenuItem26 != null)
                {
                    _MenuItem26.Click += MenuItem26_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem27
        {
            get
            {
                return _MenuItem27;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem27 != null)
                {
                    _MenuItem27.Click -= MenuItem27_Click;
                }
                _MenuItem27 = value;
                if (_MenuItem27 != null)
                {
                    _MenuItem27.Click += MenuItem27_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem28
        {
            get
            {
                return _MenuItem28;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem28 != null)
                {
                    _MenuItem28.Click -= MenuItem28_Click;
                }
                _MenuItem28 = value;
                if (_MenuItem28 != null)
                {
                    _MenuItem28.Click += MenuItem28_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem29
        {
            get
            {
                return _MenuItem29;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem29 != null)
                {
                    _MenuItem29.Click -= MenuItem29_Click;
                }
                _MenuItem29 = value;
                if (_MenuItem29 != null)
                {
                    _MenuItem29.Click += MenuItem29_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem30
        {
            get
            {
                return _MenuItem30;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem30 != null)
                {
                    _MenuItem30.Click -= MenuItem30_Click;
                }
                _MenuItem30 = value;
                if (_MenuItem30 != null)
                {
                    _MenuItem30.Click += MenuItem30_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem31
        {
            get
            {
                return _MenuItem31;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem31 != null)
                {
                    _MenuItem31.Click -= MenuItem31_Click;
                }
                _MenuItem31 = value;
                if (_MenuItem31 != null)
                {
                    _MenuItem31.Click += MenuItem31_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem32
        {
            get
            {
                return _MenuItem32;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem32 != null)
                {
                    _MenuItem32.Click -= MenuItem32_Click;
                }
                _MenuItem32 = value;
                if (_MenuItem32 != null)
                {
                    _MenuItem32.Click += MenuItem32_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem33
        {
            get
            {
                return _MenuItem33;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem33 != null)
                {
                    _MenuItem33.Click -= MenuItem33_Click;
                }
                _MenuItem33 = value;
                if (_MenuItem33 != null)
                {
                    _MenuItem33.Click += MenuItem33_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem34
        {
            get
            {
                return _MenuItem34;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem34 != null)
                {
                    _MenuItem34.Click -= MenuItem34_Click;
                }
                _MenuItem34 = value;
                if (_MenuItem34 != null)
                {
                    _MenuItem34.Click += MenuItem34_Click;
                }
            }
        }
        internal virtual MenuItem MenuItem35
        {
            get
            {
                return _MenuItem35;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_MenuItem35 != null)
                {
                    _MenuItem35.Click -= MenuItem35_Click;
                }
                _MenuItem35 = value;
                if (_MenuItem35 != null)
                {
                    _MenuItem35.Click += MenuItem35_Click;
                }
            }
        }
        /// <summary>
        /// This is the separator between F12 and the "off" item, so CtrlKeys never touches it.
        /// </summary>
        internal virtual MenuItem MenuItem36
        {
            get
            {
                return _MenuItem36;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MenuItem36 = value;
            }
        }
        [AccessedThroughProperty("Timer1")]
        private Timer _Timer1;
        [AccessedThroughProperty("NotifyIcon1")]
        private NotifyIcon _NotifyIcon1;
        [AccessedThroughProperty("Timer2")]
        private Timer _Timer2;
        [AccessedThroughProperty("ContextMenu1")]
        private ContextMenu _ContextMenu1;
        [AccessedThroughProperty("MenuItem2")]
        private MenuItem _MenuItem2;
        [AccessedThroughProperty("MenuItem13")]
        private MenuItem _MenuItem13;
        [AccessedThroughProperty("MenuItem5")]
        private MenuItem _MenuItem5;
        [AccessedThroughProperty("MenuItem6")]
        private MenuItem _MenuItem6;
        [AccessedThroughProperty("MenuItem1")]
        private MenuItem _MenuItem1;
        [AccessedThroughProperty("MenuItem8")]
        private MenuItem _MenuItem8;
        [AccessedThroughProperty("MenuItem11")]
        private MenuItem _MenuItem11;
        [AccessedThroughProperty("MenuItem15")]
        private MenuItem _MenuItem15;
        [AccessedThroughProperty("MenuItem16")]
        private MenuItem _MenuItem16;
        [AccessedThroughProperty("MenuItem18")]
        private MenuItem _MenuItem18;
        [AccessedThroughProperty("MenuItem20")]
        private MenuItem _MenuItem20;
        [AccessedThroughProperty("MenuItem24")]
        private MenuItem _MenuItem24;
        [AccessedThroughProperty("MenuItem26")]
        private MenuItem _MenuItem26;
        [AccessedThroughProperty("MenuItem27")]
        private MenuItem _MenuItem27;
        [AccessedThroughProperty("MenuItem29")]
        private MenuItem _MenuItem29;
        [AccessedThroughProperty("MenuItem30")]
        private MenuItem _MenuItem30;
        [AccessedThroughProperty("MenuItem31")]
        private MenuItem _MenuItem31;
        [AccessedThroughProperty("MenuItem32")]
        private MenuItem _MenuItem32;
        [AccessedThroughProperty("MenuItem33")]
        private MenuItem _MenuItem33;
        [AccessedThroughProperty("MenuItem22")]
        private MenuItem _MenuItem22;
        [AccessedThroughProperty("MenuItem9")]
        private MenuItem _MenuItem9;
        [AccessedThroughProperty("MenuItem36")]
        private MenuItem _MenuItem36;
        [AccessedThroughProperty("MenuItem25")]
        private MenuItem _MenuItem25;
        /// <summary>
        /// This field holds the keyboard hook object. It is only ever subscribed to through the
        /// llkb property, which attaches the twelve Ctrl+Shift+F event handlers.
        /// </summary>
        [AccessedThroughProperty("llkb")]
        private LowLevelKeyBoardhook _llkb;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmnDVDcontrol));
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.ContextMenu1 = new System.Windows.Forms.ContextMenu();
            this.MenuItem2 = new System.Windows.Forms.MenuItem();
            this.MenuItem3 = new System.Windows.Forms.MenuItem();
            this.MenuItem4 = new System.Windows.Forms.MenuItem();
            this.MenuItem5 = new System.Windows.Forms.MenuItem();
            this.MenuItem6 = new System.Windows.Forms.MenuItem();
            this.MenuItem9 = new System.Windows.Forms.MenuItem();
            this.MenuItem15 = new System.Windows.Forms.MenuItem();
            this.MenuItem16 = new System.Windows.Forms.MenuItem();
            this.MenuItem17 = new System.Windows.Forms.MenuItem();
            this.MenuItem18 = new System.Windows.Forms.MenuItem();
            this.MenuItem19 = new System.Windows.Forms.MenuItem();
            this.MenuItem20 = new System.Windows.Forms.MenuItem();
            this.MenuItem22 = new System.Windows.Forms.MenuItem();
            this.MenuItem24 = new System.Windows.Forms.MenuItem();
            this.MenuItem25 = new System.Windows.Forms.MenuItem();
            this.MenuItem26 = new System.Windows.Forms.MenuItem();
            this.MenuItem27 = new System.Windows.Forms.MenuItem();
            this.MenuItem28 = new System.Windows.Forms.MenuItem();
            this.MenuItem29 = new System.Windows.Forms.MenuItem();
            this.MenuItem30 = new System.Windows.Forms.MenuItem();
            this.MenuItem31 = new System.Windows.Forms.MenuItem();
            this.MenuItem32 = new System.Windows.Forms.MenuItem();
            this.MenuItem33 = new System.Windows.Forms.MenuItem();
            this.MenuItem34 = new System.Windows.Forms.MenuItem();
            this.MenuItem35 = new System.Windows.Forms.MenuItem();
            this.MenuItem36 = new System.Windows.Forms.MenuItem();
            this.MenuItem23 = new System.Windows.Forms.MenuItem();
            this.MenuItem1 = new System.Windows.Forms.MenuItem();
            this.MenuItem13 = new System.Windows.Forms.MenuItem();
            this.MenuItem12 = new System.Windows.Forms.MenuItem();
            this.MenuItem7 = new System.Windows.Forms.MenuItem();
            this.MenuItem8 = new System.Windows.Forms.MenuItem();
            this.MenuItem14 = new System.Windows.Forms.MenuItem();
            this.MenuItem11 = new System.Windows.Forms.MenuItem();
            this.MenuItem10 = new System.Windows.Forms.MenuItem();
            this.MenuItem21 = new System.Windows.Forms.MenuItem();
            this.NotifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.Timer2 = new System.Windows.Forms.Timer(this.components);
            this.Timer1.Enabled = true;
            this.Timer1.Interval = 1000;
            this.ContextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.MenuItem2, this.MenuItem3, this.MenuItem9, this.MenuItem22, this.MenuItem1, this.MenuItem13, this.MenuItem12, this.MenuItem7, this.MenuItem8, this.MenuItem14, this.MenuItem11, this.MenuItem10, this.MenuItem21 });
            this.MenuItem2.DefaultItem = true;
            this.MenuItem2.Index = 0;
            this.MenuItem2.Text = "Launch nDVD";
            this.MenuItem3.Index = 1;
            this.MenuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.MenuItem4, this.MenuItem5, this.MenuItem6 });
            this.MenuItem3.Text = "On DVD Insertion...";
            this.MenuItem4.Checked = true;
            this.MenuItem4.Index = 0;
            this.MenuItem4.Text = "... Run nDVD";
            this.MenuItem5.Index = 1;
            this.MenuItem5.Text = "... Display Message";
            this.MenuItem6.Index = 2;
            this.MenuItem6.Text = "... Do Nothing";
            this.MenuItem9.Index = 2;
            this.MenuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.MenuItem15, this.MenuItem16, this.MenuItem17, this.MenuItem18, this.MenuItem19, this.MenuItem20 });
            this.MenuItem9.Text = "nDVD Reaction Delay";
            this.MenuItem15.Index = 0;
            this.MenuItem15.Text = "1 second";
            this.MenuItem16.Index = 1;
            this.MenuItem16.Text = "3 seconds";
            this.MenuItem17.Index = 2;
            this.MenuItem17.Text = "5 seconds";
            this.MenuItem18.Index = 3;
            this.MenuItem18.Text = "10 seconds";
            this.MenuItem19.Index = 4;
            this.MenuItem19.Text = "15 seconds";
            this.MenuItem20.Index = 5;
            this.MenuItem20.Text = "30 seconds";
            this.MenuItem22.Index = 3;
            this.MenuItem22.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.MenuItem24, this.MenuItem25, this.MenuItem26, this.MenuItem27, this.MenuItem28, this.MenuItem29, this.MenuItem30, this.MenuItem31, this.MenuItem32, this.MenuItem33, this.MenuItem34, this.MenuItem35, this.MenuItem36, this.MenuItem23 });
            this.MenuItem22.Text = "Use Function Keys To Launch nDVD";
            this.MenuItem24.Index = 0;
            this.MenuItem24.Text = "Ctrl+Shift+F1";
            this.MenuItem25.Index = 1;
            this.MenuItem25.Text = "Ctrl+Shift+F2";
            this.MenuItem26.Index = 2;
            this.MenuItem26.Text = "Ctrl+Shift+F3";
            this.MenuItem27.Index = 3;
            this.MenuItem27.Text = "Ctrl+Shift+F4";
            this.MenuItem28.Index = 4;
            this.MenuItem28.Text = "Ctrl+Shift+F5";
            this.MenuItem29.Index = 5;
            this.MenuItem29.Text = "Ctrl+Shift+F6";
            this.MenuItem30.Index = 6;
            this.MenuItem30.Text = "Ctrl+Shift+F7";
            this.MenuItem31.Index = 7;
            this.MenuItem31.Text = "Ctrl+Shift+F8";
            this.MenuItem32.Index = 8;
            this.MenuItem32.Text = "Ctrl+Shift+F9";
            this.MenuItem33.Index = 9;
            this.MenuItem33.Text = "Ctrl+Shift+F10";
            this.MenuItem34.Index = 10;
            this.MenuItem34.Text = "Ctrl+Shift+F11";
            this.MenuItem35.Index = 11;
            this.MenuItem35.Text = "Ctrl+Shift+F12";
            this.MenuItem36.Index = 12;
            this.MenuItem36.Text = "-";
            this.MenuItem23.Index = 13;
            this.MenuItem23.Text = "Turn Off this Option";
            this.MenuItem1.Index = 4;
            this.MenuItem1.Text = "Close nDVD Control";
            this.MenuItem13.Index = 5;
            this.MenuItem13.Text = "-";
            this.MenuItem12.Checked = true;
            this.MenuItem12.Index = 6;
            this.MenuItem12.Text = "Launch nDVD Control at System Start";
            this.MenuItem7.Index = 7;
            this.MenuItem7.Text = "-";
            this.MenuItem8.Index = 8;
            this.MenuItem8.Text = "TalriNo.be website";
            this.MenuItem14.Index = 9;
            this.MenuItem14.Text = "E-mail TalriNo.be";
            this.MenuItem11.Index = 10;
            this.MenuItem11.Text = "-";
            this.MenuItem10.Index = 11;
            this.MenuItem10.Text = "Help";
            this.MenuItem21.Index = 12;
            this.MenuItem21.Text = "About nDVD Control...";
            this.NotifyIcon1.ContextMenu = this.ContextMenu1;
            this.NotifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("NotifyIcon1.Icon")));
            this.NotifyIcon1.Text = "nDVD Control";
            this.NotifyIcon1.Visible = true;
            this.Timer2.Interval = 5000;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(2, 2);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmnDVDcontrol";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }

        /// <summary>
        /// The property is private, unlike the component properties. Its setter mirrors the
        /// WithEvents pattern for all twelve Ctrl+Shift+F1..F12 events, so one assignment
        /// subscribes or unsubscribes the whole set.
        /// </summary>
        private LowLevelKeyBoardhook llkb
        {
            get
            {
                return _llkb;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Every one of the twelve handlers is removed from the previous hook before the
                // field changes. Otherwise the old hook would still raise launches into this form
                // after it was replaced.
                if (_llkb != null)
                {
                    _llkb.CtrlShiftF1 -= llkb_CtrlShiftF1;
                    _llkb.CtrlShiftF2 -= llkb_CtrlShiftF2;
                    _llkb.CtrlShiftF3 -= llkb_CtrlShiftF3;
                    _llkb.CtrlShiftF4 -= llkb_CtrlShiftF4;
                    _llkb.CtrlShiftF5 -= llkb_CtrlShiftF5;
                    _llkb.CtrlShiftF6 -= llkb_CtrlShiftF6;
                    _llkb.CtrlShiftF7 -= llkb_CtrlShiftF7;
                    _llkb.CtrlShiftF8 -= llkb_CtrlShiftF8;
                    _llkb.CtrlShiftF9 -= llkb_CtrlShiftF9;
                    _llkb.CtrlShiftF10 -= llkb_CtrlShiftF10;
                    _llkb.CtrlShiftF11 -= llkb_CtrlShiftF11;
                    _llkb.CtrlShiftF12 -= llkb_CtrlShiftF12;

                }
                // The field is replaced between the two blocks. The handlers are then attached to
                // the new hook, and assigning null leaves the form with no hotkey subscriptions.
                _llkb = value;
                if (_llkb != null)
                {
                    _llkb.CtrlShiftF1 += llkb_CtrlShiftF1;
                    _llkb.CtrlShiftF2 += llkb_CtrlShiftF2;
                    _llkb.CtrlShiftF3 += llkb_CtrlShiftF3;
                    _llkb.CtrlShiftF4 += llkb_CtrlShiftF4;
                    _llkb.CtrlShiftF5 += llkb_CtrlShiftF5;
                    _llkb.CtrlShiftF6 += llkb_CtrlShiftF6;
                    _llkb.CtrlShiftF7 += llkb_CtrlShiftF7;
                    _llkb.CtrlShiftF8 += llkb_CtrlShiftF8;
                    _llkb.CtrlShiftF9 += llkb_CtrlShiftF9;
                    _llkb.CtrlShiftF10 += llkb_CtrlShiftF10;
                    _llkb.CtrlShiftF11 += llkb_CtrlShiftF11;
                    _llkb.CtrlShiftF12 += llkb_CtrlShiftF12;

                }
            }
        }

        /// <summary>
        /// Refreshes the check marks of the function-key submenu from the persisted setting, not
        /// from the SelectedF_Key field. This makes the menu match what is actually stored,
        /// whichever handler called it.
        /// </summary>
        public void CtrlKeys()
        {
            // All thirteen selectable items (off, plus F1..F12) are cleared first. The chain below
            // then checks at most one of them, so stale checks from an earlier choice never
            // remain.
            MenuItem23.Checked = false;
            MenuItem24.Checked = false;
            MenuItem25.Checked = false;
            MenuItem26.Checked = false;
            MenuItem27.Checked = false;
            MenuItem28.Checked = false;
            MenuItem29.Checked = false;
            MenuItem30.Checked = false;
            MenuItem31.Checked = false;
            MenuItem32.Checked = false;
            MenuItem33.Checked = false;
            MenuItem34.Checked = false;
            MenuItem35.Checked = false;

            // GetSetting reads from the VB per-user registry settings area under the "nDVD" /
            // "Control" section. When no value has been saved, the supplied default "" is
            // returned, which selects the "off" item.
            string key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            // The comparisons are case-sensitive (ignoreCase is false). For example, a stored "f3"
            // matches no branch and leaves every item unchecked, while "F3" checks MenuItem26.
            if (string.Compare(key, "", false) == 0)
            {
                MenuItem23.Checked = true;
            }
            else if (string.Compare(key, "F1", false) == 0)
            {
                MenuItem24.Checked = true;
            }
            else if (string.Compare(key, "F2", false) == 0)
            {
                MenuItem25.Checked = true;
            }
            else if (string.Compare(key, "F3", false) == 0)
            {
                MenuItem26.Checked = true;
            }
            else if (string.Compare(key, "F4", false) == 0)
            {
                MenuItem27.Checked = true;
            }
            else if (string.Compare(key, "F5", false) == 0)
            {
                MenuItem28.Checked = true;
            }
            else if (string.Compare(key, "F6", false) == 0)
            {
                MenuItem29.Checked = true;
            }
            else if (string.Compare(key, "F7", false) == 0)
            {
                MenuItem30.Checked = true;
            }
            else if (string.Compare(key, "F8", false) == 0)
            {
                MenuItem31.Checked = true;
            }
            else if (string.Compare(key, "F9", false) == 0)
            {
                MenuItem32.Checked = true;
            }
            else if (string.Compare(key, "F10", false) == 0)
            {
                MenuItem33.Checked = true;
            }
            else if (string.Compare(key, "F11", false) == 0)
            {
                MenuItem34.Checked = true;
            }
            else if (string.Compare(key, "F12", false) == 0)
            {
                // An unrecognised stored value such as "F13" falls through every branch, so the
                // submenu then shows no check at all.
                MenuItem35.Checked = true;
            }
        }
        [AccessedThroughProperty("MenuItem17")]
        private MenuItem _MenuItem17;

        /// <summary>
        /// Process.Start with an http URL hands the address to the shell, which opens it in the
        /// user's default browser. The method returns an object that is always null.
        /// </summary>
        public object OuvrirHomepage()
        {
            Process.Start("http://www.talrino.example/");

            return default;
        }

        /// <summary>
        /// A mailto URI passed to Process.Start opens the default mail client with the recipient
        /// filled in. Like the homepage method, it always returns null.
        /// </summary>
        public object EnvoiMail()
        {
            Process.Start("mailto:develop@talrino.example");

            return default;
        }

        /// <summary>
        /// Prevent Multiple Instance...
        /// </summary>
        public void PrevInstanceSimple()
        {
            // GetProcessesByName includes this process, so UBound is 0 when it is the only copy.
            // With two copies running, the array has 2 entries and UBound is 1, so the newer copy
            // exits. Matching uses the process name only, so any other program with the same
            // executable name also counts.
            if (Information.UBound(Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName)) > 0)
            {
                // The tray icon is hidden before exiting so its image is removed from the
                // notification area at once instead of lingering until the mouse passes over it.
                NotifyIcon1.Visible = false;
                // EndApp ends the whole process through the VB runtime, so nothing after this
                // call, including the rest of form setup, runs in the duplicate copy.
                ProjectData.EndApp();
            }
        }

        private void VolumeRemoved(int aMask)
        {
            object LogicalDrive = mCDWatch.MaskToLogicalPaths(aMask);
        }

        /// <summary>
        /// Test if nDVD is running or not
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            // Any exception while listing or reading processes is swallowed, so one failed poll
            // only skips that tick and the timer tries again a second later.
            try
            {
                foreach (Process thisProcess in Process.GetProcesses())
                {
                    // ProcessName excludes the ".exe" extension, and the comparison is
                    // case-sensitive. Once the player runs, this control program steps aside and
                    // exits.
                    if (string.Compare(thisProcess.ProcessName, "nDVD", false) == 0)
                    {
                        // Shutdown order matters: the icon is hidden first, then Dispose releases
                        // the form and its components container, which stops both timers. Only
                        // then does EndApp terminate the process, so no further Tick can re-enter
                        // this code.
                        NotifyIcon1.Visible = false;
                        Dispose();
                        ProjectData.EndApp();
                    }
                }
            }
            catch (Exception ex)
            {
                // SetProjectError followed immediately by ClearProjectError records the exception
                // in the VB Err state and then resets it. The failure leaves no visible trace.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }

        }

        /// <summary>
        /// Launch nDVD if not already started
        /// </summary>
        public void LaunchnDVD()
        {
            // This guard makes repeated triggers harmless. After one start attempt, later calls
            // from hotkeys or menu items return immediately.
            if (nDVDStarting)
                return;
            // The flag is raised before Process.Start, so a second trigger that arrives while the
            // start is still in progress is also rejected.
            nDVDStarting = true;
            // The player is expected in the same folder as this executable, because
            // Application.StartupPath is the directory of the running program.
            ProcessStartInfo nDVD = new ProcessStartInfo(Application.StartupPath + @"\nDVD.exe");
            try
            {
                // On success the flag stays true for the rest of this program's life. Timer1 is
                // then expected to see the new process within about a second and close this
                // program.
                Process.Start(nDVD);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // The flag is lowered only when starting fails, for example when the executable is
                // missing. The user can then retry after reading the error box.
                nDVDStarting = false;
                // The exception's own message is shown, for example a file-not-found text, with
                // the program's title in the caption.
                MessageBox.Show(ex.Message, "nDVD Control", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// This handler is subscribed through the NotifyIcon1 setter but has no body, so a mouse
        /// press on the tray icon does nothing beyond the default context-menu behaviour.
        /// </summary>
        private void NotifyIcon1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// This handler runs each time the tray menu opens and is currently empty. Menu state such
        /// as the function-key checks is refreshed by CtrlKeys, not here.
        /// </summary>
        private void ContextMenu1_Popup(object sender, EventArgs e)
        {
        }

        private void MenuItem21_Click(object sender, EventArgs e)
        {
            // Builds the about text with CR/LF line breaks and inserts the assembly's
            // ProductVersion at run time. DefaultDesktopOnly shows the box on the active desktop,
            // since this form has no visible window to own it.
            MessageBox.Show("nDVD Control is part of nDVD player." + "\r\n" + "nDVD Control automatically launches nDVD when a DVD disc insertion is detected." + "\r\n" + "nDVD Control is automatically launched at system start and/or at nDVD exit." + "\r\n" + "(When those options are enabled in the settings)" + "\r\n" + "\r\n" + "Version: " + Application.ProductVersion + "\r\n" + "\r\n" + "http://www.talrino.example/", "About nDVD Control", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        /// <summary>
        /// The "off" choice writes an empty SelectedF_Key but leaves F_Key_ON holding whatever key
        /// was last chosen. Only SelectedF_Key is reset here.
        /// </summary>
        private void MenuItem23_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "");
            // The value is read back from the registry rather than copied from the literal, so the
            // field always equals what was actually stored.
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            // CtrlKeys then finds the empty value and checks MenuItem23 alone.
            CtrlKeys();
        }

        /// <summary>
        /// Each F-key handler saves the key name twice: as F_Key_ON and as SelectedF_Key. For
        /// example, choosing Ctrl+Shift+F1 stores "F1" in both, reloads the field, and CtrlKeys
        /// then checks MenuItem24.
        /// </summary>
        private void MenuItem24_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F1");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F1");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// Same sequence for F2: both settings become "F2", and CtrlKeys checks MenuItem25.
        /// </summary>
        private void MenuItem25_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F2");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F2");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// Same sequence for F3, ending with MenuItem26 checked.
        /// </summary>
        private void MenuItem26_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F3");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F3");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// Same sequence for F4, ending with MenuItem27 checked.
        /// </summary>
        private void MenuItem27_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F4");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F4");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// Same sequence for F5, ending with MenuItem28 checked.
        /// </summary>
        private void MenuItem28_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F5");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F5");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// Same sequence for F6, ending with MenuItem29 checked.
        /// </summary>
        private void MenuItem29_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F6");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F6");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// Same sequence for F7, ending with MenuItem30 checked.
        /// </summary>
        private void MenuItem30_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F7");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F7");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// Same sequence for F8, ending with MenuItem31 checked.
        /// </summary>
        private void MenuItem31_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F8");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F8");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// Same sequence for F9, ending with MenuItem32 checked.
        /// </summary>
        private void MenuItem32_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F9");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F9");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// Same sequence for F10, ending with MenuItem33 checked.
        /// </summary>
        private void MenuItem33_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F10");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F10");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// Same sequence for F11, ending with MenuItem34 checked.
        /// </summary>
        private void MenuItem34_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F11");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F11");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// Same sequence for F12, ending with MenuItem35 checked. The string must stay "F12" to
        /// match the last branch of CtrlKeys.
        /// </summary>
        private void MenuItem35_Click(object sender, EventArgs e)
        {
            Interaction.SaveSetting("nDVD", "Control", "F_Key_ON", "F12");
            Interaction.SaveSetting("nDVD", "Control", "SelectedF_Key", "F12");
            SelectedF_Key = Interaction.GetSetting("nDVD", "Control", "SelectedF_Key", "");
            CtrlKeys();
        }

        /// <summary>
        /// VolumeRemoved uses this monitor to turn its integer mask into logical drive paths.
        /// </summary>
        private DeviceMonitor.DeviceVolumeMonitor mCDWatch;
        private object InsertedDrive;
        private int ReactionDelay;

        /// <summary>
        /// This flag is true from the first launch attempt onward and is cleared only when
        /// Process.Start throws. It is what keeps LaunchnDVD from starting the player more than
        /// once.
        /// </summary>
        private bool nDVDStarting;

        /// <summary>
        /// This field mirrors the persisted SelectedF_Key value. Every F-key menu handler and the
        /// "off" handler refresh it by reading back from the registry immediately after saving, so
        /// it holds "" when the hotkey option is off.
        /// </summary>
        private string SelectedF_Key;
    }
}
