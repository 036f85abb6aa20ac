/*
 * Tests the hXML reader and writer. It covers loading files into hXmlElement trees, loading
 * filtered on a child's value, and saving then reloading. It also checks lookups by name,
 * attribute, value and index, collecting lists, and editing children and attributes. Each instance
 * writes its XML into its own temporary folder, and Dispose deletes that folder with its contents.
 * Lookups on an hXML object are checked next to the same lookups on its Elements root.
 */
using System;
using System.IO;
using System.Linq;
using GalbeNor.hXML;
using Xunit;

public class HxmlTests : IDisposable
{
	/// <summary>
	/// A new Guid for each instance gives every test its own folder, so tests never share files.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	public HxmlTests()
	{
		Directory.CreateDirectory(dir);
	}

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}

	string Write(string xml)
	{
		string file = Path.Combine(dir, Guid.NewGuid() + ".xml");
		File.WriteAllText(file, xml);
		return file;
	}

	static string[] Values(hXmlElement[] elements)
	{
		return elements.Select(e => e.Value).ToArray();
	}

	[Fact]
	public void LoadBuildsTheTree()
	{
		string file = Write("<R n=\"2\"><P><Name>X</Name></P><P><Name>Y</Name></P></R>");
		hXmlElement root = hXML.LoadXMLFile(file);
		Assert.Equal("2", root.GetAttribute("n"));
		Assert.Equal(2, root.ChildElements.Count);
		Assert.Same(root, ((hXmlElement)root.ChildElements[1]).Parent);
		// The index counts matches across the whole tree, so index 1 of Name is the second one, Y.
		Assert.Equal("Y", new hXML(file).GetElement("Name", 1).Value);
		// Empty and self-closing children count as children.
		Assert.Equal(2, hXML.LoadXMLFile(Write("<R><E/><F k=\"1\"/></R>")).ChildElements.Count);
	}

	[Fact]
	public void LoadGivesNullOnAParseErrorAndThrowsOnAMissingFile()
	{
		// Malformed XML gives null, but a missing file raises FileNotFoundException.
		Assert.Null(hXML.LoadXMLFile(Write("<R><P></R>")));
		Assert.Throws<FileNotFoundException>(() => hXML.LoadXMLFile(Path.Combine(dir, "none.xml")));
	}

	[Fact]
	public void FilteredLoadGivesTheParentOfTheMatch()
	{
		string file = Write("<R><P id=\"1\"><Name>X</Name></P><P id=\"2\"><Name>Y∞Z</Name><T>1</T></P></R>");
		// The filter Y&Z matches the stored Y∞Z. The result is the P that holds the matching Name,
		// not the Name itself.
		hXmlElement match = hXML.LoadXMLFile(file, "Name", "Y&Z");
		Assert.Equal("2", match.GetAttribute("id"));
		Assert.Equal("1", match.GetElement("T").Value);
		Assert.Equal("1", new hXML(file, "Name", "X").Elements.GetAttribute("id"));
		Assert.Equal("P", hXML.LoadXMLFile(Write("<R><P><E/><Name>X</Name></P></R>"), "Name", "X").Name);
	}

	[Fact]
	public void FilteredLoadGivesNullWithoutAnInnerMatchOrOnAParseError()
	{
		// A match at the root gives null, as do no match and a parse error.
		Assert.Null(hXML.LoadXMLFile(Write("<Name>X</Name>"), "Name", "X"));
		Assert.Null(hXML.LoadXMLFile(Write("<R><Name>X</Name></R>"), "Name", "Q"));
		Assert.Null(hXML.LoadXMLFile(Write("<R><Name>X</Name>"), "Name", "X"));
	}

	[Fact]
	public void SavedTreeLoadsBackTheSame()
	{
		hXML x = new hXML();
		x.Elements = new hXmlElement("R");
		x.Elements.AddAttribute("n", "1");
		x.Elements.AddAttribute("q", "say \"hi\" & <go>");
		x.Elements.AddChild("V", "<a & b>");
		x.Elements.AddChild("E").AddChild("F", "2");
		string file = Path.Combine(dir, "saved.xml");
		x.Save(file);
		// In text, <, > and & are written to the file as «, » and ∞, and read back as the original
		// characters. Quotes and & in attribute values also come back unchanged.
		Assert.Contains("<V>«a ∞ b»</V>", File.ReadAllText(file));

		hXML back = new hXML(file);
		Assert.Equal("1", back.Elements.GetAttribute("n"));
		Assert.Equal("say \"hi\" & <go>", back.Elements.GetAttribute("q"));
		Assert.Equal("<a & b>", back.GetElement("V").Value);
		// An empty element reads as an empty string, not null.
		Assert.Equal("", back.GetElement("E").Value);
		back.GetElement("F").Value = "3";
		// Save with no path writes back to the file that was loaded.
		back.Save();
		Assert.Equal("3", hXML.LoadXMLFile(file).GetElement("F").Value);
	}

	[Fact]
	public void GetElementFindsByNameAttributeValueAndIndex()
	{
		hXML x = new hXML(Write("<R><A k=\"1\">p<B>q</B></A><A k=\"2\">q</A><B>q</B></R>"));
		hXmlElement root = x.Elements;
		Assert.Equal("1", root.GetElement("A").GetAttribute("k"));
		Assert.Equal("2", root.GetElement("A", "k", "2").GetAttribute("k"));
		// The first A's own text is p; its child's q does not count. A lookup for q therefore
		// finds the A with k=2.
		Assert.Equal("2", root.GetElement("A", "q").GetAttribute("k"));
		// Matches are counted in document order. The first B is inside A, so index 1 is the B
		// directly under R.
		Assert.Same(root, root.GetElement("B", 1).Parent);
		Assert.Same(root, root.GetElement("B", "q", 1).Parent);
		Assert.Equal("2", root.GetElement("A", "k", "2", 0).GetAttribute("k"));
		Assert.Equal("p", x.GetElement("A").Value);
		Assert.Equal("q", x.GetElement("A", "k", "2").Value);
		Assert.Same(root, x.GetElement("B", 1).Parent);
		// Only one A has k=1, so index 1 finds nothing.
		Assert.Null(x.GetElement("A", "k", "1", 1));
	}

	[Fact]
	public void GetElementIndexAndNestingRules()
	{
		hXmlElement root = hXML.LoadXMLFile(Write("<A k=\"1\"><A k=\"2\">v</A><A k=\"3\">v</A></A>"));
		// Here the root is also named A. Index 5 returns the root, while the k=2 and v lookups
		// find nothing even though nested A elements have them.
		Assert.Same(root, root.GetElement("A", 5));
		Assert.Null(root.GetElement("A", "k", "2"));
		Assert.Null(root.GetElement("A", "v"));
		// After a parse failure, lookups return null rather than throwing.
		hXML failed = new hXML(Write("<A>"));
		Assert.Null(failed.GetElement("A"));
		Assert.Null(failed.GetElement("A", "k", "1"));
	}

	[Fact]
	public void GetListElementsCollectsByNameAndAttributeUpToCount()
	{
		hXML x = new hXML(Write("<R><S t=\"a\">1</S><G><S t=\"b\">2</S></G><S t=\"a\">3<S t=\"a\">4</S></S></R>"));
		// The S holding 4 is not collected, because it sits inside a matching S. The S inside G is
		// found. A count of 0 or -1 collects every match, and 2 stops after two.
		Assert.Equal(new[] { "1", "2", "3" }, Values(x.GetListElements("S", 0)));
		Assert.Equal(new[] { "1", "2" }, Values(x.GetListElements("S", 2)));
		Assert.Equal(new[] { "1", "3" }, Values(x.GetListElements("S", "t", "a", -1)));
		Assert.Equal(new[] { "1" }, Values(x.GetListElements("S", "t", "a", 1)));
		// No match gives null, not an empty array.
		Assert.Null(x.GetListElements("S", "t", "c", 0));
		hXML failed = new hXML(Write("<S>"));
		Assert.Null(failed.GetListElements("S", 0));
		Assert.Null(failed.GetListElements("S", "t", "a", 0));
	}

	[Fact]
	public void BuildAndEditAnElement()
	{
		hXmlElement e = new hXmlElement("R");
		e.AddChild("A");
		e.AddChild("A", "1");
		e.AddChild(new hXmlElement("C", "2"));
		// Two names with four values add D and E twice, D=1, E=2, D=3, E=4. The element returned
		// is the last one added.
		hXmlElement last = e.AddChild(new[] { "D", "E" }, new[] { "1", "2", "3", "4" }, 2);
		Assert.Equal("A A C D E D E", string.Join(" ", e.ChildElements.Cast<hXmlElement>().Select(c => c.Name)));
		Assert.Equal("4", last.Value);
		Assert.Same(e, last.Parent);
		// Returns the index of the first matching child; E holding 2 is at index 4.
		Assert.Equal(4, e.CheckChild("E", "2"));
		Assert.Equal(-1, e.CheckChild("E", "9"));

		// Every A is removed by name alone. With a value given, only the E holding 4 is removed.
		e.RemoveChild("A");
		e.RemoveChild("E", "4");
		Assert.Equal("C D E D", string.Join(" ", e.ChildElements.Cast<hXmlElement>().Select(c => c.Name)));

		e.AddAttribute("k", "1");
		// A second k is added next to the first rather than replacing it, and GetAttribute returns
		// the first.
		e.AddAttribute(new hXmlAttributes("k", "2"));
		Assert.Equal(1, e.CheckAttribute("k", "2"));
		Assert.Equal(-1, e.CheckAttribute("k", "3"));
		Assert.Equal("1", e.GetAttribute("k"));
		Assert.Null(e.GetAttribute("x"));
	}
}
