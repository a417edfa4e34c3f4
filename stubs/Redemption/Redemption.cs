// Stand-in for Redemption, the COM library over Outlook's MAPI that MergePST uses (Windows only,
// served by no registry). It holds only the members MergePST calls. A store is a plain XML file:
// its root element is the store's root folder, each <folder> holds its <item> elements and its
// subfolders and has its container class in "class", and each attribute of an <item> is one of
// that item's properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Redemption
{
	public enum rdoFolderKind
	{
		fkGeneric,
		fkSearch
	}

	public class RDOSessionClass
	{
		private string storePath;
		private XDocument document;

		public bool LoggedOn { get; private set; }

		// Opens the store file at path, or creates a new one whose root folder is named displayName.
		public RDOPstStore LogonPstStore(string path, int format, string displayName, string password, int encryption)
		{
			password = password ?? "";
			if (File.Exists(path))
			{
				document = XDocument.Load(path);
				if (((string)document.Root.Attribute("password") ?? "") != password)
				{
					throw new UnauthorizedAccessException("The store's password does not match: " + path);
				}
			}
			else
			{
				document = new XDocument(new XElement("folder", new XAttribute("name", displayName)));
				if (password != "")
				{
					document.Root.SetAttributeValue("password", password);
				}
				document.Save(path);
			}
			storePath = path;
			LoggedOn = true;
			return new RDOPstStore(new RDOFolder(document.Root, this));
		}

		// Writes the store to its file.
		public void Logoff()
		{
			document.Save(storePath);
			LoggedOn = false;
		}
	}

	public class RDOPstStore
	{
		internal RDOPstStore(RDOFolder root)
		{
			IPMRootFolder = root;
		}

		public RDOFolder IPMRootFolder { get; private set; }
	}

	public class RDOFolder
	{
		private readonly XElement element;

		internal RDOFolder(XElement element, RDOSessionClass session)
		{
			this.element = element;
			Session = session;
			Folders = new RDOFolders(element, session);
			Items = new RDOItems(element);
		}

		public string Name
		{
			get { return (string)element.Attribute("name"); }
		}

		// The class of the folder's items, from its container class: IPF.Contact gives IPM.Contact,
		// and a journal's items are IPM.Activity.
		public string DefaultMessageClass
		{
			get
			{
				string container = (string)element.Attribute("class") ?? "IPF.Note";
				return container == "IPF.Journal" ? "IPM.Activity" : "IPM" + container.Substring(3);
			}
		}

		public rdoFolderKind FolderKind
		{
			get { return (string)element.Attribute("kind") == "search" ? rdoFolderKind.fkSearch : rdoFolderKind.fkGeneric; }
		}

		public RDOSessionClass Session { get; private set; }

		public RDOFolders Folders { get; private set; }

		public RDOItems Items { get; private set; }
	}

	public class RDOFolders : IEnumerable
	{
		// The container class of a new folder, by the olDefaultFolders number it is added with.
		private static readonly Dictionary<int, string> ClassByType = new Dictionary<int, string>
		{
			{ 5, "IPF.Note" }, { 9, "IPF.Appointment" }, { 10, "IPF.Contact" }, { 11, "IPF.Journal" },
			{ 12, "IPF.StickyNote" }, { 13, "IPF.Task" }
		};

		private readonly XElement parent;
		private readonly RDOSessionClass session;

		internal RDOFolders(XElement parent, RDOSessionClass session)
		{
			this.parent = parent;
			this.session = session;
		}

		public RDOFolder Add(string name, int type)
		{
			if (parent.Elements("folder").Any(f => (string)f.Attribute("name") == name))
			{
				throw new InvalidOperationException("A folder named " + name + " is already there.");
			}
			string messageClass;
			ClassByType.TryGetValue(type, out messageClass);
			var element = new XElement("folder", new XAttribute("name", name), new XAttribute("class", messageClass ?? "IPF.Note"));
			parent.Add(element);
			return new RDOFolder(element, session);
		}

		public IEnumerator GetEnumerator()
		{
			return parent.Elements("folder").Select(f => new RDOFolder(f, session)).ToList().GetEnumerator();
		}
	}

	public class RDOItems : IEnumerable
	{
		private readonly XElement parent;

		internal RDOItems(XElement parent)
		{
			this.parent = parent;
		}

		public int Count
		{
			get { return parent.Elements("item").Count(); }
		}

		// A new item of the given class; it joins the folder when it is saved.
		public RDOMail Add(string messageClass)
		{
			return new RDOMail(new XElement("item", new XAttribute("MessageClass", messageClass)), parent);
		}

		public IEnumerator GetEnumerator()
		{
			return parent.Elements("item").Select(i => new RDOMail(i, parent)).ToList().GetEnumerator();
		}
	}

	public class RDOMail
	{
		private readonly XElement element;
		private readonly XElement folder;

		internal RDOMail(XElement element, XElement folder)
		{
			this.element = element;
			this.folder = folder;
		}

		public string MessageClass
		{
			get { return (string)element.Attribute("MessageClass"); }
		}

		public string Subject
		{
			get { return (string)element.Attribute("Subject"); }
		}

		public string SenderName
		{
			get { return (string)element.Attribute("SenderName"); }
		}

		public string CC
		{
			get { return (string)element.Attribute("CC"); }
		}

		public DateTime SentOn
		{
			get { return DateProperty("SentOn"); }
		}

		public DateTime ReceivedTime
		{
			get { return DateProperty("ReceivedTime"); }
		}

		// Copies every property this item holds, those the program never reads included.
		public void CopyTo(RDOMail other)
		{
			foreach (var property in element.Attributes())
			{
				other.element.SetAttributeValue(property.Name, property.Value);
			}
		}

		public void Save()
		{
			if (element.Parent == null)
			{
				folder.Add(element);
			}
		}

		public void Delete(int flags)
		{
			if (element.Parent != null)
			{
				element.Remove();
			}
		}

		private DateTime DateProperty(string name)
		{
			var value = (string)element.Attribute(name);
			return value == null ? DateTime.MinValue : XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
		}
	}
}
