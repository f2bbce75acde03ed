/*
 * Two name–value view models, one typed and one holding any object, that both set their fields
 * through the base class's SetProperty with the property name.
 */
namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// プロパティにValueを持つ表現します
    /// </summary>
    /// <typeparam name="T">Viewmodel格納する値の型</typeparam>
    public class ItemsSourceViewModel<T> : ViewModelBase
    {
        #region Name

        private string _Name;

        /// <summary>
        /// 表記
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.SetProperty<string>(ref this._Name, value, "Name");
            }
        }
        #endregion

        #region Value

        /// <summary>
        /// XmlSerializer writes this as an attribute, so T has to be a type it can render as
        /// attribute text, such as a string, number or enum.
        /// </summary>
        private T _Value;

        /// <summary>
        /// 値
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public T Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this.SetProperty<T>(ref this._Value, value, "Value");
            }
        }
        #endregion
    }

    /// <summary>
    /// プロパティにValueを持つ表現かつ、ValueはObject格納します
    /// </summary>
    public class ItemsSourceViewModel : ViewModelBase
    {
        #region Name

        private string _Name;

        /// <summary>
        /// 表記
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.SetProperty<string>(ref this._Name, value, "Name");
            }
        }
        #endregion

        #region Value

        /// <summary>
        /// Stored as object and written as an XML element rather than an attribute, since an
        /// arbitrary object cannot become attribute text; XmlSerializer must know its runtime type.
        /// </summary>
        private object _Value;

        /// <summary>
        /// 値
        /// </summary>
        [System.Xml.Serialization.XmlElement]
        public object Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this.SetProperty<object>(ref this._Value, value, "Value");
            }
        }
        #endregion
    }
}
