/*
 * Holds the state of one text entry in a common input dialog (text, placeholder and maximum
 * length), builds its view with itself as the DataContext, and rejects an empty value when the
 * field is required.
 */
using System.Windows;
using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    public class CommonInputDialogItemTextData : CommonInputDialogItemDataBase
    {
        #region Text

        private string _Text;
        public string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                this.SetProperty<string>(ref this._Text, value, "Text");
            }
        }
        #endregion

        #region PlaceHolder

        private string _PlaceHolder;
        public string PlaceHolder
        {
            get
            {
                return this._PlaceHolder;
            }
            set
            {
                this.SetProperty<string>(ref this._PlaceHolder, value, "PlaceHolder");
            }
        }
        #endregion
        #region MaxLength

        private int _MaxLength;
        public int MaxLength
        {
            get
            {
                return this._MaxLength;
            }
            set
            {
                this.SetProperty<int>(ref this._MaxLength, value, "MaxLength");
            }
        }
        #endregion

        internal override FrameworkElement CreateControl()
        {
            // The base result is discarded; the call is kept so the base-class setup still runs
            // before the text view is built.
            base.CreateControl();

            return new CommonInputDialogItemText()
            {
                DataContext = this,
            };
        }

        internal override bool OnInputValied()
        {
            bool ret = base.OnInputValied();

            // This check only narrows the base result: a false from the base stays false, and a
            // null or empty Text fails a required field, while whitespace-only text passes.
            if (IsRequiredField && string.IsNullOrEmpty(Text))
            {
                ret = false;
            }

            return ret;
        }

    }
}
