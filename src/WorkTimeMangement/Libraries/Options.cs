/*
 * Holds the program's loaded projects and sections in static fields, filled by LoadData from an
 * XML file next to the assembly. Each project element yields a Project; each of its section
 * elements yields a Section that links back to its project and to its XML element. Every section
 * is also added to the flat ArlSections list.
 */
using System;
using System.Collections;
using System.Reflection;
using GalbeNor;
using GalbeNor.hXML;

namespace WorkTimeMangement.Libraries
{
    public static class Options
    {
        /// <summary>
        /// Holds Project objects; LstProjects copies them into a new typed array on every read.
        /// </summary>
        public static ArrayList ArlProjects = new ArrayList();

        public static Project[] LstProjects
        {
            get
            {
                return (Project[])ArlProjects.ToArray(typeof(Project));
            }
        }


        public static ArrayList ArlSections = new ArrayList();

        /// <summary>
        /// Taken from the root element's attributes rather than counted from the loaded elements.
        /// </summary>
        public static int nProjects;
        public static int nSections;


        /// <summary>
        /// The data file is Data\worktime.xml in the program's folder, found by cutting the
        /// assembly path at its last directory separator.
        /// </summary>
        public static string WorkTimeDataPath
        {
            get
            {
                string path = Assembly.GetExecutingAssembly().Location;
                path = path.Substring(0, path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                return path + "\\Data\\worktime.xml";
            }
        }
        public static hXmlElement hxe;
        /// <summary>
        /// Results are appended to ArlProjects and ArlSections without clearing them first, so each
        /// call adds to whatever is already there. A Time value that TimeSpan.Parse cannot read
        /// throws and stops loading partway.
        /// </summary>
        public static void LoadData()
        {
            hxe = hXML.LoadXMLFile(WorkTimeDataPath);
            if (hxe != null)
            {
                nProjects = HelperClass.Convert2Int(hxe.GetAttribute("nProjects"));
                nSections = HelperClass.Convert2Int(hxe.GetAttribute("nSections"));

                foreach (hXmlElement hxeProject in hxe.ChildElements)
                {
                    Project p = new Project();
                    p.ID = HelperClass.Convert2Int(hxeProject.GetAttribute("Pid"));
                    p.Name = hxeProject.GetElement("Name").Value;
                    hXmlElement hxeSections = hxeProject.GetElement("Sections");
                    foreach (hXmlElement hxeSection in hxeSections.ChildElements)
                    {
                        Section s = new Section();
                        s.ID = HelperClass.Convert2Int(hxeSection.GetAttribute("Sid"));
                        s.Name = hxeSection.GetElement("Name").Value;
                        s.Time = TimeSpan.Parse(hxeSection.GetElement("Time").Value);
                        s.Parent = p;
                        s.XMLAssociated = hxeSection;
                        p.ArrSections.Add(s);
                        ArlSections.Add(s);

                    }
                    ArlProjects.Add(p);
                }



            }
            // Runs even when the file could not be loaded, in which case it reports 0 projects and
            // 0 sections.
            LogClass.Write("Load data success: " + LstProjects.Length + " projects & " + ArlSections.Count + " Sections");
        }
    }
}
