/*
 * Provides the cut, copy, paste, delete, load and save context menu for a picture editor, plus
 * ByteImageConverter, which turns images into byte arrays and back. PictureMenu acts on the editor
 * only through IPictureMenu: it reads the shown image from Image and writes results back to
 * EditValue through PasteImage. PasteImage stores either the Image object itself or its bytes,
 * depending on the current value and the store mode. Menu items are rebuilt whenever the active
 * localizer changes, and each item's enabled state is set just before the menu pops up. The item
 * icons come from one static image list that all menu instances share.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.SolriNex.Controls.Utils.Menu;
using DevExpress.SolriNex.Controls.Utils.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
    [ToolboxItem(false)]
    public class PictureMenu : DXPopupMenu {
        /// <summary>
        /// InitializeComponent must run before the control is stored, because it builds the items
        /// and dialogs that every other member uses.
        /// </summary>
        public PictureMenu(IPictureMenu menuControl) {
            InitializeComponent();
            this.menuControl = menuControl;
        }
        protected virtual IPictureMenu MenuControl { get { return menuControl; } }
        /// <summary>
        /// The indexes assume the order built in LocalizatorChanged: 0 Cut, 1 Copy, 2 Paste, 3
        /// Delete, 4 Load, 5 Save. Reordering items there requires changing these indexes.
        /// </summary>
        protected override void OnBeforePopup() {
            this.Items[0].Enabled = SourceControlImage != null;
            this.Items[1].Enabled = SourceControlImage != null;
            this.Items[2].Enabled = ClipboardImage != null;
            this.Items[3].Enabled = SourceControlImage != null;
            this.Items[5].Enabled = SourceControlImage != null;
            base.OnBeforePopup();
        }
        private static void LoadImages() {
             // The list is created once per process and kept in a static field, so later menus and
             // later localizer changes reuse it.
             if (imageList == null)
                imageList = ImageHelper.CreateImageListFromResources("DevExpress.SolriNex.Controls.XtraEditors.Images.PictureMenu.bmp", typeof(PictureMenu).Assembly, new Size(16, 16));
        }
        protected virtual DXMenuItem CreateMenuItem(string caption, EventHandler clickHandler, Image image, object tag) {
            return CreateMenuItem(caption, clickHandler, image, tag, false);
        }
        protected virtual DXMenuItem CreateMenuItem(string caption, EventHandler clickHandler, Image image, object tag, bool beginGroup) {
            DXMenuItem item = new DXMenuItem(caption, clickHandler, image);
            item.BeginGroup = beginGroup;
            item.Tag = tag;
            return item;
        }
        /// <summary>
        /// Clears and re-adds all six items so their captions follow the active language. The icon
        /// indexes 0 to 5 must match the order of the frames in the bitmap strip.
        /// </summary>
        protected virtual void LocalizatorChanged(object sender, EventArgs e) {
            LoadImages();
            this.Items.Clear();
            this.Items.Add(CreateMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuCut), new EventHandler(this.OnClickedCut), 
                                                                        imageList.Images[0], StringId.PictureEditMenuCut));
            this.Items.Add(CreateMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuCopy), new EventHandler(this.OnClickedCopy), 
                                                                        imageList.Images[1], StringId.PictureEditMenuCopy));
            this.Items.Add(CreateMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuPaste), new EventHandler(this.OnClickedPaste), 
                                                                        imageList.Images[2], StringId.PictureEditMenuPaste));
            this.Items.Add(CreateMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuDelete), new EventHandler(this.OnClickedDelete), 
                                                                        imageList.Images[3], StringId.PictureEditMenuDelete));
            // Passing true starts a new group, which separates Load and Save from the clipboard
            // commands.
            this.Items.Add(CreateMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuLoad), new EventHandler(this.OnClickedLoad), 
                                                                        imageList.Images[4], StringId.PictureEditMenuLoad, true));
            this.Items.Add(CreateMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuSave), new EventHandler(this.OnClickedSave), 
                                                                        imageList.Images[5], StringId.PictureEditMenuSave));

            // Filter texts are reloaded here too, so the FilterIndex values set in
            // InitializeComponent refer to entries of these localized strings.
            this.openFile.Filter = Localizer.Active.GetLocalizedString(StringId.PictureEditOpenFileFilter);
            this.openFile.Title = Localizer.Active.GetLocalizedString(StringId.PictureEditOpenFileTitle);

            this.saveFile.Filter = Localizer.Active.GetLocalizedString(StringId.PictureEditSaveFileFilter);
            this.saveFile.Title = Localizer.Active.GetLocalizedString(StringId.PictureEditSaveFileTitle);
        }
        public override void Dispose() {
            // Unsubscribing from the static event is required, or the localizer would keep this
            // menu alive and keep rebuilding it.
            Localizer.ActiveChanged -= new EventHandler(this.LocalizatorChanged);
            menuControl = null;
            if(this.openFile != null)
                this.openFile.Dispose();
            if(this.saveFile != null)
                this.saveFile.Dispose();
            base.Dispose ();
        }
        /// <summary>
        /// Subscribes to localizer changes, then calls the handler once directly to build the first
        /// set of items. The save dialog starts at filter 3, which OnClickedSave maps to JPEG.
        /// </summary>
        protected virtual void InitializeComponent() {
            Localizer.ActiveChanged += new EventHandler(this.LocalizatorChanged);
            this.openFile = new OpenFileDialog();
            this.saveFile = new SaveFileDialog();

            this.openFile.FilterIndex = 5;
            this.saveFile.FilterIndex = 3;

            LocalizatorChanged(null, EventArgs.Empty);
        }
        
        protected virtual void OnClickedLoad(object sender, EventArgs e) {
            // LockFocus stays set while the modal dialog is open. The finally block clears it even
            // if the dialog or the load throws.
            if(MenuControl != null) MenuControl.LockFocus = true;
            try {
                if(openFile.ShowDialog() == DialogResult.OK) {
                    try {
                        Image image = Image.FromFile(openFile.FileName);
                        PasteImage(image);
                        // Stored as bytes, the picture no longer holds its file open.
                        if(MenuControl == null || MenuControl.EditValue != image) image.Dispose();
                    } catch {
                        MessageBox.Show(Localizer.Active.GetLocalizedString(StringId.PictureEditOpenFileError),
                             Localizer.Active.GetLocalizedString(StringId.PictureEditOpenFileErrorCaption), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
    
                }
            }
            finally {
                if(MenuControl != null) MenuControl.LockFocus = false;
            }
        }
        protected virtual void OnClickedSave(object sender, EventArgs e) {
            // An existing file is deleted first so that FileMode.CreateNew can succeed. Errors
            // other than a failed delete or write are not caught here; the finally block only
            // closes the stream.
            if(SourceControlImage != null)
            if(saveFile.ShowDialog() == DialogResult.OK) {
                FileInfo file = new FileInfo(saveFile.FileName);
                FileStream stream = null;
                ImageFormat format = null;
                try {
                    if(file.Exists) file.Delete();

                    stream = new FileStream(saveFile.FileName, FileMode.CreateNew);
                    // Filter 1 saves as BMP and filter 2 as GIF. Any other index, including the
                    // default 3, saves as JPEG.
                    switch(saveFile.FilterIndex) {
                        case 1: format = ImageFormat.Bmp; break;
                        case 2: format = ImageFormat.Gif; break;
                        default: format = ImageFormat.Jpeg; break;
                    }
                    SourceControlImage.Save(stream, format);
                }
                finally {
                    if(stream != null) stream.Close();
                }
            }

        }
        protected virtual void OnClickedCut(object sender, EventArgs e) {
            ((Control)MenuControl).Refresh();
            // The image goes to the clipboard before the edit value is cleared.
            ClipboardImage = SourceControlImage;
            PasteImage(null);
        }
        protected virtual void OnClickedCopy(object sender, EventArgs e) {
            ClipboardImage = SourceControlImage;
        }
        protected virtual void OnClickedPaste(object sender , EventArgs e) {
            PasteImage(ClipboardImage);
        }
        protected virtual void OnClickedDelete(object sender, EventArgs e) {
            PasteImage(null);
            if(MenuControl != null) ((Control)MenuControl).Refresh();
        }
        /// <summary>
        /// Returns null when no editor is attached, which disables Cut, Copy, Delete and Save in
        /// OnBeforePopup.
        /// </summary>
        protected virtual Image SourceControlImage {
            get {
                if(MenuControl != null) return MenuControl.Image;
                return null;
            }
        }
        protected virtual void PasteImage(Image im) {
            if(MenuControl != null) {
                // An Image value, or the Image store mode, keeps the instance itself. Otherwise
                // the picture is stored as bytes, and a null image becomes a null edit value,
                // because ToByteArray returns null for null.
                if(MenuControl.EditValue is Image || MenuControl.PictureStoreMode == PictureStoreMode.Image) {
                    MenuControl.EditValue = im;
                    return ;
                }
                MenuControl.EditValue = ByteImageConverter.ToByteArray(im, ImageFormat.Jpeg);
            }
        }
        private Image ClipboardImage {
            get {
                // Only the Bitmap clipboard format is read. Any other clipboard content gives
                // null, which disables Paste.
                IDataObject dataObject = Clipboard.GetDataObject();
                if(dataObject == null) return null;
                if(dataObject.GetDataPresent(DataFormats.Bitmap)) 
                    return (Image)dataObject.GetData(DataFormats.Bitmap);
                return null;
            }
            set {
                Clipboard.SetDataObject(value);
            }
        }

        static ImageList imageList = null;
        IPictureMenu menuControl;
        OpenFileDialog openFile;
        SaveFileDialog saveFile;
    }
    public class ByteImageConverter {
        /// <summary>
        /// Decodes from the given offset to the end of the array. A decoding failure yields null
        /// instead of an exception.
        /// </summary>
        protected static Image FromByteArray(byte[] b, int offset) {
            if(b == null) return null;
            Image res = null;
            MemoryStream ms = new MemoryStream(b, offset, b.Length - offset);
            try {
                res = Image.FromStream(ms);
            }
            catch { }
            return res;
        }
        public static Image FromByteArray(byte[] b) {
            if(b == null) return null;
            Image res = null;
            // Arrays longer than 78 bytes that begin with 21 and 28 are first decoded from offset
            // 78. If that fails, or the prefix does not match, the whole array is decoded.
            if(b.Length > 78 && b[0] == 21 && b[1] == 28) res = FromByteArray(b, 78);
            if(res == null) res = FromByteArray(b, 0);
            return res;
        }
        public static byte[] ToByteArray(Image image, ImageFormat imageFormat) {
            if(image == null) return null;
            MemoryStream stream = new MemoryStream();
            try {
                // The image is saved first in its own RawFormat. The imageFormat argument is used
                // only if that fails, and null is returned if both attempts fail.
                image.Save(stream, image.RawFormat);
            }
            catch {
                try {
                    image.Save(stream, imageFormat);
                }
                catch { return null; }
            }
            byte[] bytes = stream.ToArray();
            stream.Close();
            return bytes;
        }
        public static byte[] ToByteArray(object obj) {
            // Any value that is not a byte array, including null, gives null.
            if(!(obj is byte[])) return null;
            try {
                return (byte[])obj;
            }
            catch { return null; }
        }
    }
}
