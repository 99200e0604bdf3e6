/*
 * Holds one application's descriptive record as plain properties that store and return values
 * unchanged, with no validation or links between fields.
 */
using System;
using System.Drawing;

namespace DataEntities
{
    public class AppInfo
    {
        private Guid _guid;
        private string _appname;
        /// <summary>
        /// Backs Category, an int, so it reads 0 until set.
        /// </summary>
        private int _categroy;
        private string _appversion;
        private string _appiconurl;
        private string _apppublisher;
        private string _applevel;
        private string _appinfourl;
        /// <summary>
        /// Backs Size, kept as text, so nothing here parses or compares it as a number.
        /// </summary>
        private string _appsize;
        private string _appurl;
        /// <summary>
        /// Kept apart from the IconUrl text: setting IconUrl leaves this image as it was, so
        /// callers must load and assign it themselves.
        /// </summary>
        private Image _appimage;

        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        public string Name
        {
            get { return _appname; }
            set { _appname = value; }
        }
        public int Category
        {
            get { return _categroy; }
            set { _categroy = value; }
        }
        public string Version
        {
            get { return _appversion; }
            set { _appversion = value; }
        }
        public string IconUrl
        {
            get { return _appiconurl; }
            set { _appiconurl = value; }
        }
        public string Publisher
        {
            get { return _apppublisher; }
            set { _apppublisher = value; }
        }
        public string Level
        {
            get { return _applevel; }
            set { _applevel = value; }
        }
        public string InfoUrl
        {
            get { return _appinfourl; }
            set { _appinfourl = value; }
        }
        public string Size
        {
            get { return _appsize; }
            set { _appsize = value; }
        }
        public string Url
        {
            get { return _appurl; }
            set { _appurl = value; }
        }

        /// <summary>
        /// Returns the same Image instance that was assigned, so changes made through one reference
        /// show through the other.
        /// </summary>
        public Image IconImg
        {
            get { return _appimage; }
            set { _appimage = value; }
        }
    }
}
