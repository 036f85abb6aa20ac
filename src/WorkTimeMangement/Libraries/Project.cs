/*
 * Holds a project's ID, name, time and its sections in an untyped list. Sections returns a typed
 * copy of that list, and ToString returns the name as the project's text.
 */
using System;
using System.Collections;
using GalbeNor;
using GalbeNor.hXML;

namespace WorkTimeMangement.Libraries
{
    public class Project
    {
        int _ID;

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        TimeSpan _Time;

        public TimeSpan Time
        {
            get { return _Time; }
            set { _Time = value; }
        }


        ArrayList _ArrSections = new ArrayList();

        public ArrayList ArrSections
        {
            get { return _ArrSections; }
            set { _ArrSections = value; }
        }
        /// <summary>
        /// Builds a new array each call; the cast throws if the list holds anything other than
        /// Section objects.
        /// </summary>
        public Section[] Sections
        {
            get
            {
                return (Section[]) _ArrSections.ToArray(typeof(Section));
            }
        }

        public Project()
        {

        }

        public override string ToString()
        {
            return _Name;
        }
    }
}
