/*
 * Holds an XML document as a tree of hXmlElement nodes and moves it to and from files. Each node
 * has a name, a text value, a list of hXmlAttributes and a Parent link. LoadXMLFile streams the
 * file through XmlTextReader and keeps a pointer to the open element, which descends on each start
 * tag and climbs on each end tag. SaveXMLFile walks the tree recursively through write2xml to
 * write tab-indented text. Element and attribute values pass through a character substitution on
 * both paths, so markup characters inside values survive the round trip. An hXML instance keeps
 * the loaded root in Elements and the source path for Save(), and its GetElement and
 * GetListElements overloads run depth-first searches from that root.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;

/// <summary>
/// This is a service class xml to load and save xml file.
/// </summary>
namespace GalbeNor.hXML
{
	/// <summary>
	/// Name/value pair for one attribute. Values pass through XMLclearSafe on load and through
	/// XMLmakeSafe on output, as element values do.
	/// </summary>
	public class hXmlAttributes
	{
		public string Name;
		public string Value;
		public hXmlAttributes(string inName, string inValue)
		{
			Name = inName;
			Value = inValue;
		}
	}
	
	/// <summary>
	/// One node of the tree. Every constructor creates empty child and attribute lists, so they are
	/// never null. Parent stays null until an AddChild overload attaches the node.
	/// </summary>
	public class hXmlElement
	{
		public string Name;
		public string Value;
		public hXmlElement Parent;
		/// <summary>
		/// Holds child nodes in document order; the search and remove methods cast each item to
		/// hXmlElement.
		/// </summary>
		public ArrayList ChildElements;
		public ArrayList Attributes;
		public hXmlElement(string inName, string inValue)
		{
			Name = inName;
			Value = inValue;
			ChildElements = new ArrayList();
			Attributes = new ArrayList();
		}
		
		public hXmlElement(string inName)
		{
			Name = inName;
			Value = "";
			ChildElements = new ArrayList();
			Attributes = new ArrayList();
		}
		
		public hXmlElement()
		{
			Name = "";
			Value = "";
			ChildElements = new ArrayList();
			Attributes = new ArrayList();
		}

		public hXmlElement AddChild(string inName)
		{
			hXmlElement Child = new hXmlElement(inName);
			Child.Parent = this;
			ChildElements.Add(Child);
			return Child;
		}
		
		public hXmlElement AddChild(string inName, string inValue)
		{
			hXmlElement Child = new hXmlElement(inName, inValue);
			Child.Parent = this;
			ChildElements.Add(Child);
			return Child;
		}
		
		/// <summary>
		/// Adds time rows of children, one child per name in each row: child m of row k is named
		/// inName[m] and takes the value inValue[k * inName.Length + m]. With names {a, b}, values
		/// {1, 2, 3, 4} and time 2 it adds a=1, b=2, a=3, b=4. It returns the last child in the
		/// list, which is the one just added when time is at least 1; with time 0 and no children
		/// it throws.
		/// </summary>
		public hXmlElement AddChild(Array inName, Array inValue, int time)
		{
			int k = 0;
			int j = 0;
			for (k = 0; k <= time - 1; k++)
			{
				for (j = k * inName.Length; j <= inName.Length + (inName.Length * k) - 1; j++)
				{
					// j runs over the whole value row, while j - k * inName.Length maps it back to
					// 0..inName.Length-1 for the name.
					AddChild(inName.GetValue(j - (k * inName.Length)).ToString(), inValue.GetValue(j).ToString());
				}
			}
			return (hXmlElement)ChildElements[ChildElements.Count - 1];
		}
		
		/// <summary>
		/// Sets the given node's Parent to this node; the node is not taken out of any earlier
		/// parent's ChildElements.
		/// </summary>
		public hXmlElement AddChild(hXmlElement child){
			child.Parent = this;
			ChildElements.Add(child);
			return child;
		}
		
		/// <summary>
		/// Removes every direct child with that name; deeper descendants are not touched.
		/// </summary>
		public void RemoveChild(string inName)
		{
			int i = 0;
			while (i < ChildElements.Count)
			{
				hXmlElement Child = (hXmlElement)ChildElements[i];
				if (Child.Name == inName)
				{
					// i is not advanced after a removal, because the next child has shifted into
					// slot i.
					ChildElements.Remove(Child);
				}
				else
				{
					i = i+1;
				}
			}
		}
		
		public void RemoveChild(string inName, string inValue)
		{
			int i = 0;
			while (i < ChildElements.Count)
			{
				hXmlElement Child = (hXmlElement)ChildElements[i];
				if (Child.Name == inName && Child.Value == inValue)
				{
					ChildElements.Remove(Child);
				}
				else
				{
					i = i+1;
				}
			}
		}
		
		/// <summary>
		/// Returns the index of the first direct child matching both name and value, or -1 when
		/// none does.
		/// </summary>
		public int CheckChild(string inName, string inValue)
		{
			int i = 0;
			for (i = 0; i <= ChildElements.Count - 1; i++)
			{
				hXmlElement Child = (hXmlElement)ChildElements[i];
				if (Child.Name == inName && Child.Value == inValue)
				{
					return i;
				}
			}
			return -1;
		}
		
		public hXmlAttributes AddAttribute(string inName, string inValue)
		{
			hXmlAttributes Attr = new hXmlAttributes(inName, inValue);
			Attributes.Add(Attr);
			return Attr;
		}
		
		public hXmlAttributes AddAttribute(hXmlAttributes newAttribute)
		{
			Attributes.Add(newAttribute);
			return newAttribute;
		}
		
		public int CheckAttribute(string inAttr, string inValue)
		{
			int i = 0;
			for (i = 0; i <= Attributes.Count - 1; i++)
			{
				hXmlAttributes Attr = (hXmlAttributes)Attributes[i];
				if (Attr.Name == inAttr && Attr.Value == inValue)
				{
					return i;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Returns the value of the first attribute with that name, or null when there is none, so
		/// a missing attribute can be told apart from an empty one.
		/// </summary>
		public string GetAttribute(string inAttr)
		{
			int i = 0;
			for (i = 0; i <= Attributes.Count - 1; i++)
			{
				hXmlAttributes Attr = (hXmlAttributes)Attributes[i];
				if (Attr.Name == inAttr)
				{
					return Attr.Value;
				}
			}
			return null;
		}
		
		/// <summary>
		/// These overloads search from this node. The ones without an index find the first match,
		/// because a counter of 0 reaches -1 on the first hit.
		/// </summary>
		public hXmlElement GetElement(string inName, string inAttr, string inValue)
		{
			return GetElement(this, inName, inAttr, inValue);
		}
		
		public hXmlElement GetElement(string inName, string inValue)
		{
			return GetElement(this, inName, inValue);
		}
		
		public hXmlElement GetElement(string inName)
		{
			return GetElement(this, inName);
		}
		
		public hXmlElement GetElement(string inName, string inAttr, string inValue, int index)
		{
			return GetElement(this, inName, inAttr, inValue, ref index);
		}
		
		public hXmlElement GetElement(string inName, string inValue, int index)
		{
			return GetElement(this, inName, inValue, ref index);
		}
		
		public hXmlElement GetElement(string inName, int index)
		{
			return GetElement(this, inName, ref index);
		}
		
		public hXmlElement GetElement(hXmlElement inElm, string inName, string inAttr, string inValue)
		{
			int dummy = 0;
			return GetElement(inElm, inName, inAttr, inValue, ref dummy);
		}
		
		public hXmlElement GetElement(hXmlElement inElm, string inName, string inValue)
		{
			int dummy = 0;
			return GetElement(inElm, inName, inValue, ref dummy);
		}
		
		public hXmlElement GetElement(hXmlElement inElm, string inName)
		{
			int dummy = 0;
			return GetElement(inElm, inName, ref dummy);
		}
		
		/// <summary>
		/// Depth-first search in document order that counts matches down in index. Each hit
		/// subtracts one, and the hit that brings index to -1 is passed up the call chain. An index
		/// of 1 therefore skips one hit and returns the second. A node whose name matches is never
		/// searched below, even when its attribute pair does not match. The starting node is
		/// returned on a name and attribute match whatever the index. The start node must not be
		/// null.
		/// </summary>
		public hXmlElement GetElement(hXmlElement inElm, string inName, string inAttr, string inValue, ref int index)
		{
			if (inElm.Name == inName)
			{
				if (inElm.CheckAttribute(inAttr, inValue) > -1)
				{
					index -= 1;
					return inElm;
				}
			}
			else
			{
				int j = 0;
				hXmlElement ptr = null;
				for (j = 0; j < inElm.ChildElements.Count; j++)
				{
					ptr = GetElement((hXmlElement)inElm.ChildElements[j], inName, inAttr, inValue, ref index);
					if (ptr != null)
					{
						// A hit that leaves index at 0 or more is a skipped match, and the loop
						// goes on to the next sibling with the lowered count.
						if (index == -1)
						{
							return ptr;
						}
					}
				}
			}
			return null;
		}
		
		
		/// <summary>
		/// Same counting search as above, but it compares the element's text Value instead of an
		/// attribute.
		/// </summary>
		public hXmlElement GetElement(hXmlElement inElm, string inName, string inValue, ref int index)
		{
			if (inElm.Name == inName)
			{
				if (inElm.Value == inValue)
				{
					index -= 1;
					return inElm;
				}
			}
			else
			{
				int j = 0;
				hXmlElement ptr = null;
				for (j = 0; j < inElm.ChildElements.Count; j++)
				{
					ptr = GetElement((hXmlElement)inElm.ChildElements[j], inName, inValue, ref index);
					if (ptr != null)
					{
						if (index == -1)
						{
							return ptr;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Same counting search by name only. A name hit stops the descent into that subtree, so a
		/// matching element nested inside another matching element is never found.
		/// </summary>
		public hXmlElement GetElement(hXmlElement inElm, string inName, ref int index)
		{
			if (inElm.Name == inName)
			{
				index -= 1;
				return inElm;
			}
			else
			{
				int j = 0;
				hXmlElement ptr = null;
				for (j = 0; j < inElm.ChildElements.Count; j++)
				{
					ptr = GetElement((hXmlElement)inElm.ChildElements[j], inName, ref index);
					if (ptr != null)
					{
						if (index == -1)
						{
							return ptr;
						}
					}
				}
			}
			return null;
		}
	}
	
	
	
	
	
	/// <summary>
	/// Wraps one loaded tree together with the path it came from. The static members load and save
	/// any tree, and the instance members work on Elements.
	/// </summary>
	public class hXML
	{
		#region "General public routine"
		public hXmlElement Elements;
		
		/// <summary>
		/// Swaps &lt;, &gt; and &amp; for substitutes so values are not written as markup.
		/// XMLclearSafe reverses this, so text already holding «, » or ∞ comes back as &lt;, &gt;
		/// or &amp; after a save and load.
		/// </summary>
		public static string XMLmakeSafe(string input)
		{
			input = input.Replace('<', '«');
			input = input.Replace('>', '»');
			input = input.Replace('&', '∞');
			return input;
		}
		
		public static string XMLclearSafe(string input)
		{
			input = input.Replace('«', '<');
			input = input.Replace('»', '>');
			input = input.Replace('∞', '&');
			return input;
		}
		
		/// <summary>
		/// Builds the whole tree. The FileStream is opened outside the try, so a missing file
		/// throws to the caller, while a parse error returns null. Text and attribute values go
		/// through XMLclearSafe.
		/// </summary>
		public static hXmlElement LoadXMLFile(string FileName)
		{
			hXmlElement root = null;
			hXmlElement parentElm = null;
			FileStream sr = new FileStream(FileName, FileMode.Open);
			XmlTextReader tr = new XmlTextReader(sr);
			// With no resolver, external DTDs and entities that the file refers to are not
			// fetched.
			tr.XmlResolver = null;

			try
			{

                while (tr.Read())
                {					
    				switch (tr.NodeType)
    				{
    					case XmlNodeType.Element:
    						// parentElm is the open element: a start tag adds a child and
    						// descends, an EndElement climbs to Parent. An empty element such as
    						// <a/> has no EndElement, so it climbs back at once.
    						bool isEmpty = tr.IsEmptyElement;
    						if (root == null)
    						{
    							root = new hXmlElement(tr.Name);
    							parentElm = root;
    						}
    						else
    						{
    							parentElm = parentElm.AddChild(tr.Name);
    						}
    						if (tr.AttributeCount > 0)
    						{
    							while (tr.MoveToNextAttribute())
    							{
    								parentElm.AddAttribute(tr.Name, XMLclearSafe(tr.Value));
    							}
    						}
    						if (isEmpty)
    						{
    							goto case XmlNodeType.EndElement;
    						}
    						break;
    					
    					// Value is overwritten, not appended, so an element with text both before
    					// and after a child keeps only the last run. Whitespace-only nodes have
    					// their own node type and are ignored.
    					case XmlNodeType.Text:
    						parentElm.Value = XMLclearSafe(tr.Value);
    						break;
    					
    					case XmlNodeType.EndElement:
    						parentElm = parentElm.Parent;
    						break;
    				}
                }
    			tr.Close();
    			return root;
			}
			catch(Exception)
			{
				return null;
			}
			finally
			{
				tr.Close();
			}
		}
		
		/// <summary>
		/// Reads the file like the overload above but keeps only the parent of the first element
		/// whose name is condName and whose text is condValue. It returns that parent as soon as
		/// the parent's end tag is reached, and the rest of the file is not read. For
		/// &lt;list&gt;&lt;item&gt;&lt;id&gt;7&lt;/id&gt;&lt;name&gt;x&lt;/name&gt;&lt;/item&gt;&lt;/list&gt;
		/// with id and 7, closing &lt;/id&gt; sets root to item, and closing &lt;/item&gt; returns
		/// item with both children. It returns null when nothing matches or when the match is the
		/// top element, whose Parent is null.
		/// </summary>
		public static hXmlElement LoadXMLFile(string FileName, string condName, string condValue)
		{
			hXmlElement root = null;
			hXmlElement parentElm = null;
			FileStream sr = new FileStream(FileName, FileMode.Open);
			XmlTextReader tr = new XmlTextReader(sr);
			tr.XmlResolver = null;

			try
			{
                while (tr.Read())
				{
					
					switch (tr.NodeType)
					{
						case XmlNodeType.Element:
							// An empty element such as <a/> has no EndElement, so it is closed here.
							bool isEmpty = tr.IsEmptyElement;
							// The first element read becomes the starting node; root is kept for
							// the result instead.
							if (parentElm == null)
							{
								parentElm = new hXmlElement(tr.Name);
							}
							else
							{
								parentElm = parentElm.AddChild(tr.Name);
							}
							if (tr.AttributeCount > 0)
							{
								while (tr.MoveToNextAttribute())
								{
									parentElm.AddAttribute(tr.Name, XMLclearSafe(tr.Value));
								}
							}
							if (isEmpty)
							{
								goto case XmlNodeType.EndElement;
							}
							break;
						
						case XmlNodeType.Text:
							parentElm.Value = XMLclearSafe(tr.Value);
							break;
						
						case XmlNodeType.EndElement:
							// The check runs before climbing, so parentElm is the element being
							// closed, with its text already set.
							if (parentElm.Name == condName && parentElm.Value == condValue)
							{
								root = parentElm.Parent;
							}
                            // True only when the element now closing is the recorded parent of a
                            // match, which means its whole subtree has been read. The returned
                            // node still keeps its Parent link to the enclosing elements.
                            if (ReferenceEquals(root, parentElm))
							{
								tr.Close();
								return root;
							}
							parentElm = parentElm.Parent;
							break;
					}
				}
                tr.Close();                
                return root;
			}
			catch(Exception)
			{
                return null;
			}
			finally
			{
                tr.Close();
			}
		}
		
		/// <summary>
		/// StreamWriter creates or overwrites the file and writes UTF-8, which is the default
		/// encoding for a declaration that names none.
		/// </summary>
		public static void SaveXMLFile(hXmlElement e, string FileName)
		{
			StreamWriter writer = new StreamWriter(FileName);
			try
			{
				writer.Write("<?xml version=\"1.0\"?>");
				write2xml(writer, e, "");
			}
			finally
			{
				writer.Close();
			}
		}
		
		/// <summary>
		/// Names are written as they are; only values go through XMLmakeSafe, and a quote in an
		/// attribute is written as &amp;quot;. An element with both a value and children writes
		/// the value straight after its start tag.
		/// </summary>
		public static void write2xml(StreamWriter w, hXmlElement e, string Indent)
		{
			// An element a with attribute k set to x<y, value 1 and no children, at indent of one
			// tab, is written as a newline, a tab and <a k="x«y" >1</a>. The space before > is the
			// one written after every attribute.
			string line = "\n" + Indent + "<" + e.Name;
			if (e.Attributes.Count > 0){
				line += " ";
				int i;
				for (i = 0; i <= e.Attributes.Count - 1; i++)
				{
					hXmlAttributes Attr = (hXmlAttributes)e.Attributes[i];
					// XMLmakeSafe runs before the quote replacement, so the & of &quot; is not
					// turned into the substitute character.
					line += Attr.Name + "=\"" + XMLmakeSafe(Attr.Value).Replace("\"", "&quot;") + "\" ";
				}
			}
			line += ">";
			if (e.Value != "")
			{
				line += XMLmakeSafe(e.Value);
			}
			if (e.ChildElements.Count == 0)
			{
				w.Write(line + "</" + e.Name + ">");
			}
			else
			{
				w.Write(line);
				int i;
				for (i = 0; i <= e.ChildElements.Count - 1; i++)
				{
					hXmlElement child = (hXmlElement)e.ChildElements[i];
					// Each level of nesting adds one tab, and a parent's closing tag goes on its
					// own line at the parent's indent.
					write2xml(w, child, Indent + "\t");
				}
				w.Write("\n" + Indent + "</" + e.Name + ">");
			}
		}
		#endregion
		
		/// <summary>
		/// Path used by the parameterless Save; it is empty when the object was built without a
		/// file.
		/// </summary>
		private string XmlFile = "";
		public hXML(string inFile){
			XmlFile = inFile;
			// Elements is null when parsing fails, and the null checks in the search methods below
			// then return null.
			Elements = LoadXMLFile(inFile);
		}
		
        public hXML(string inFile, string condName, string condValue)
        {
            XmlFile = inFile;
            Elements = LoadXMLFile(inFile, condName, condValue);
        }
		
		public hXML(){
			
			XmlFile = "";
			Elements = null;
		}
		
		public void Save(string inFile){
			SaveXMLFile(Elements, inFile);
		}
		
		public void Save(){
			SaveXMLFile(Elements, XmlFile);
		}

        /// <summary>
        /// These overloads search from Elements. Unlike the hXmlElement versions, the recursive
        /// ones below check for a null start, so an unloaded document gives null instead of an
        /// exception.
        /// </summary>
        public hXmlElement GetElement(string inName, string inAttr, string inValue)
		{
			return GetElement(Elements, inName, inAttr, inValue);
		}
		
		public hXmlElement GetElement(string inName)
		{
			return GetElement(Elements, inName);
		}
		
		public hXmlElement GetElement(string inName, string inAttr, string inValue, int index)
		{
			return GetElement(Elements, inName, inAttr, inValue, ref index);
		}
		
		public hXmlElement GetElement(string inName, int index)
		{
            return GetElement(Elements, inName, ref index);
		}

        public hXmlElement GetElement(hXmlElement inElm, string inName, string inAttr, string inValue)
		{
			int dummy = 0;
			return GetElement(inElm, inName, inAttr, inValue, ref dummy);
		}
		
		public hXmlElement GetElement(hXmlElement inElm, string inName)
		{
			int dummy = 0;
			return GetElement(inElm, inName, ref dummy);
		}
		
		/// <summary>
		/// Same counting search as hXmlElement.GetElement with name, attribute and index, with a
		/// null guard added.
		/// </summary>
		public hXmlElement GetElement(hXmlElement inElm, string inName, string inAttr, string inValue, ref int index)
		{
			if (inElm == null)
			{
				return null;
			}
			if (inElm.Name == inName)
			{
				if (inElm.CheckAttribute(inAttr, inValue) > -1)
				{
					index -= 1;
					return inElm;
				}
			}
			else
			{
				int j = 0;
				hXmlElement ptr = null;
				for (j = 0; j < inElm.ChildElements.Count; j++)
				{
					ptr = GetElement((hXmlElement) inElm.ChildElements[j], inName, inAttr, inValue, ref index);
					if (ptr != null)
					{
						if (index == -1)
						{
							return ptr;
						}
					}
				}
			}
			return null;
		}
		
		public hXmlElement GetElement(hXmlElement inElm, string inName, ref int index)
		{
			if (inElm == null)
			{
				return null;
			}
			if (inElm.Name == inName)
			{
                index -= 1;
                return inElm;
            }
            else
            {
                int j = 0;
                hXmlElement ptr = null;
                for (j = 0; j < inElm.ChildElements.Count; j++)
                {
                    ptr = GetElement((hXmlElement)inElm.ChildElements[j], inName, ref index);
                    if (ptr != null)
                    {
                        if (index == -1)
                        {
                            return ptr;
                        }
                    }
                }
            }
            
			return null;
		}

		/// <summary>
		/// Collects matches by name into a list, stopping once Count are found, and copies them to
		/// an array. It returns null, not an empty array, when nothing matches.
		/// </summary>
		public hXmlElement[] GetListElements(string inName, int Count)
		{
            System.Collections.ArrayList resultList = new System.Collections.ArrayList();
            
			GetListElements(ref resultList, Elements, inName, Count);
            if (resultList.Count > 0)
            {
                hXmlElement[] arr_hXmlElement = new hXmlElement[resultList.Count];
                for (int i = 0; i < resultList.Count; i++)
                {
                    arr_hXmlElement[i] = (hXmlElement)resultList[i];
                }
                return arr_hXmlElement;
            }
            else
            {
                return null;
            }
            
		}
		
		public hXmlElement[] GetListElements(string inName, string inAttr, string inValue, int Count)
		{
            System.Collections.ArrayList resultList = new System.Collections.ArrayList();
            
			GetListElements(ref resultList, Elements, inName, inAttr, inValue, Count);
            if (resultList.Count > 0)
            {
                hXmlElement[] arr_hXmlElement = new hXmlElement[resultList.Count];
                for (int i = 0; i < resultList.Count; i++)
                {
                    arr_hXmlElement[i] = (hXmlElement)resultList[i];
                }
                return arr_hXmlElement;
            }
            else
            {
                return null;
            }
            
		}
		
		/// <summary>
		/// Adds matches in depth-first order and never searches below a match; if the start node
		/// matches, it alone is collected. The stop test compares the list size to Count right
		/// after a hit comes up, so a Count of 0 or less never stops the search and all matches are
		/// collected. With Count 2 and three matching siblings, the loop returns after the second.
		/// </summary>
		public hXmlElement GetListElements(ref System.Collections.ArrayList result, hXmlElement inElm, string inName, int Count)
		{
			if (inElm == null)
			{
				return null;
			}
			if (inElm.Name == inName)
			{
                result.Add(inElm);
                return inElm;
            }
            else
            {
                int j = 0;
                hXmlElement ptr = null;
                for (j = 0; j < inElm.ChildElements.Count; j++)
                {
                    ptr = GetListElements(ref result, (hXmlElement)inElm.ChildElements[j], inName, Count);
                    if (ptr != null)
                    {
                        if (result.Count == Count)
                        {
                            return ptr;
                        }
                    }
                }
            }
            
			return null;
		}
		
		/// <summary>
		/// Same as above, but a hit also needs the attribute pair. As in GetElement, a name match
		/// without that pair ends that branch.
		/// </summary>
		public hXmlElement GetListElements(ref System.Collections.ArrayList result, hXmlElement inElm, string inName, string inAttr, string inValue, int Count)
		{
			if (inElm == null)
			{
				return null;
			}
			if (inElm.Name == inName)
			{
				if (inElm.CheckAttribute(inAttr, inValue) > -1)
				{
                    result.Add(inElm);
                    return inElm;
                }
            }
            else
            {
                int j = 0;
                hXmlElement ptr = null;
                for (j = 0; j < inElm.ChildElements.Count; j++)
                {
                    ptr = GetListElements(ref result, (hXmlElement)inElm.ChildElements[j], inName, inAttr, inValue, Count);
                    if (ptr != null)
                    {
                        if (result.Count == Count)
                        {
                            return ptr;
                        }
                    }
                }
            }
            return null;
		}
	}
}
