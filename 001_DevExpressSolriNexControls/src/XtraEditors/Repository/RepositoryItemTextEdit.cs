/*
 * Holds the settings of the inner text box: its edit style, letter casing, password character and
 * length limit. Each setter ignores a value equal to the current one and otherwise calls
 * OnPropertiesChanged; Assign copies all four between BeginUpdate and EndUpdate. The spin item
 * only adds its two buttons.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	/// <summary>
	/// Settings of the inner text box of a TextEdit.
	/// </summary>
	public class RepositoryItemTextEdit : RepositoryItem {
		TextEditStyles textEditStyle;
		CharacterCasing characterCasing;
		char passwordChar;
		int maxLength;
		public RepositoryItemTextEdit() {
			textEditStyle = TextEditStyles.Standard;
			characterCasing = CharacterCasing.Normal;
			// '\0' means no password character, so the text shows as typed.
			passwordChar = '\0';
			maxLength = 0;
		}
		public override void Assign(RepositoryItem item) {
			RepositoryItemTextEdit source = item as RepositoryItemTextEdit;
			BeginUpdate();
			try {
				base.Assign(item);
				if(source == null) return;
				textEditStyle = source.TextEditStyle;
				characterCasing = source.CharacterCasing;
				passwordChar = source.PasswordChar;
				maxLength = source.MaxLength;
			} finally {
				EndUpdate();
			}
		}
		[Browsable(false)]
		public override string EditorTypeName { get { return "TextEdit"; } }
		[DefaultValue(TextEditStyles.Standard)]
		public virtual TextEditStyles TextEditStyle {
			get { return textEditStyle; }
			set {
				if(textEditStyle == value) return;
				textEditStyle = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(CharacterCasing.Normal)]
		public CharacterCasing CharacterCasing {
			get { return characterCasing; }
			set {
				if(characterCasing == value) return;
				characterCasing = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue('\0')]
		public char PasswordChar {
			get { return passwordChar; }
			set {
				if(passwordChar == value) return;
				passwordChar = value;
				OnPropertiesChanged();
			}
		}
		/// <summary>
		/// 0 means no limit.
		/// </summary>
		[DefaultValue(0)]
		public int MaxLength {
			get { return maxLength; }
			set {
				// A negative limit, e.g. -3, is stored as 0, which means no limit.
				if(value < 0) value = 0;
				if(maxLength == value) return;
				maxLength = value;
				OnPropertiesChanged();
			}
		}
	}
	/// <summary>
	/// Settings shared by spin editors: an up and a down button.
	/// </summary>
	public class RepositoryItemBaseSpinEdit : RepositoryItemButtonEdit {
		public RepositoryItemBaseSpinEdit() {
			// SpinUp is appended before SpinDown, after any buttons the base constructors already
			// added.
			Buttons.Add(new EditorButton(ButtonPredefines.SpinUp));
			Buttons.Add(new EditorButton(ButtonPredefines.SpinDown));
		}
	}
}
