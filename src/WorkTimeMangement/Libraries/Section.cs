/*
 * Holds one named section of a Project with its accumulated Time, which is mirrored as text into
 * the Time element under its associated XML node.
 */
using System;
using GalbeNor.hXML;

namespace WorkTimeMangement.Libraries
{
	public class Section
	{
		private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

		private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

		private TimeSpan _Time;
        public TimeSpan Time
        {
            get { return _Time; }
            set
            {
	            _Time = value;
	            // Each assignment rewrites the XML text; for example, 1 h 2 min 3 s becomes
	            // 01:02:03. A section without an XML node keeps the value only in memory.
	            if (_XMLAssociated != null)
	            {
		            _XMLAssociated.GetElement("Time").Value = _Time.ToString();
	            }
            }
        }

        /// <summary>
        /// Requires XMLAssociated to be set. GetElement returns the first Time element found
        /// depth-first.
        /// </summary>
        public void SaveTime()
        {
	        _XMLAssociated.GetElement("Time").Value = _Time.ToString();
        }

		private Project _Parent;
        public Project Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        public Section()
        {
        }

		private hXmlElement _XMLAssociated;
		public hXmlElement XMLAssociated
		{
			get { return _XMLAssociated; }
			set { _XMLAssociated = value; }
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
