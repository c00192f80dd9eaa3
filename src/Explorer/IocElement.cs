using System.Collections.Generic;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// An element of the I/O configuration: the system, an interface, an instrument or a VISA
	/// alias. HashKey names it uniquely in the master model; ParentHashKey names its parent.
	/// </summary>
	public abstract class IocElement
	{
		private string m_name;
		private string m_hashKey;
		private string m_parentHashKey;
		private Dictionary<string, string> m_properties = new Dictionary<string, string>();

		protected IocElement(string hashKey, string parentHashKey, string name)
		{
			m_hashKey = hashKey;
			m_parentHashKey = parentHashKey;
			m_name = name;
		}
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}
		public string HashKey
		{
			get { return m_hashKey; }
		}
		public string ParentHashKey
		{
			get { return m_parentHashKey; }
		}
		public Dictionary<string, string> Properties
		{
			get { return m_properties; }
		}
		public virtual bool IsPxi
		{
			get { return false; }
		}
		public bool Failed { get; set; }
		public bool Warning { get; set; }
		public bool Disabled { get; set; }
		public virtual bool IsReadOnly
		{
			get { return false; }
		}
		public virtual IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocMasterModel model, ApplicationServices services)
		{
			return new IocElementPropertiesDialog(this, model);
		}
		public virtual IocElementPropertiesView CreateDefaultPropertiesView(IocMasterModel model, ApplicationServices services)
		{
			return new IocElementPropertiesView(this);
		}
		public override string ToString()
		{
			return m_name;
		}
	}

	/// <summary>
	/// The root of the tree: this computer.
	/// </summary>
	public class IocSystem : IocElement
	{
		public IocSystem(string name) : base(name, null, name)
		{
		}
		public override bool IsReadOnly
		{
			get { return true; }
		}
	}

	/// <summary>
	/// An I/O interface such as GPIB0 or TCPIP0; its HashKey is the VISA interface name.
	/// </summary>
	public class IocInterface : IocElement
	{
		private string m_interfaceType;

		public IocInterface(string visaInterfaceName, string interfaceType, string parentHashKey)
			: base(visaInterfaceName, parentHashKey, visaInterfaceName)
		{
			m_interfaceType = interfaceType;
		}
		public string InterfaceType
		{
			get { return m_interfaceType; }
		}
		public override bool IsPxi
		{
			get { return m_interfaceType == "PXI"; }
		}
	}

	/// <summary>
	/// A device on an interface.
	/// </summary>
	public class IocDevice : IocElement
	{
		public IocDevice(string visaAddress, string parentHashKey, string name)
			: base(visaAddress, parentHashKey, name)
		{
		}
		public string VisaAddress
		{
			get { return HashKey; }
		}
	}

	/// <summary>
	/// An instrument: a device identified with *IDN?.
	/// </summary>
	public class IocInstrument : IocDevice
	{
		public IocInstrument(string visaAddress, string parentHashKey, string name)
			: base(visaAddress, parentHashKey, name)
		{
		}
		public string Idn { get; set; }
		/// <summary>
		/// The second field of the *IDN? answer (maker, model, serial, firmware).
		/// </summary>
		public string IdnModelNumber
		{
			get
			{
				string[] fields = (Idn ?? string.Empty).Split(',');
				return fields.Length > 1 ? fields[1].Trim() : string.Empty;
			}
		}
		public override bool IsPxi
		{
			get { return VisaAddress.StartsWith("PXI"); }
		}
	}

	/// <summary>
	/// An instrument on a LAN interface.
	/// </summary>
	public class IocInstrumentTcpip : IocInstrument
	{
		public IocInstrumentTcpip(string visaAddress, string parentHashKey, string name)
			: base(visaAddress, parentHashKey, name)
		{
		}
		/// <summary>
		/// A LAN instrument (VXI-11 "INSTR" or HiSLIP) has a web interface; a raw socket does not.
		/// </summary>
		public static bool IsLanInstr(IocInstrumentTcpip instr)
		{
			return instr != null && !instr.VisaAddress.EndsWith("::SOCKET");
		}
	}

	/// <summary>
	/// A VISA alias: another name for an instrument's address.
	/// </summary>
	public class IocVisaAlias : IocElement
	{
		public IocVisaAlias(string alias, string parentHashKey)
			: base(alias, parentHashKey, alias)
		{
		}
		public string VisaAlias
		{
			get { return HashKey; }
		}
	}

	/// <summary>
	/// A node of the explorer tree, holding its element.
	/// </summary>
	public class IxTreeNode : TreeNode
	{
		private IocElement m_iocElement;

		public IxTreeNode(IocElement iocElement) : base(iocElement.Name)
		{
			m_iocElement = iocElement;
		}
		public IocElement IocElement
		{
			get { return m_iocElement; }
		}
	}

	/// <summary>
	/// Every element of the configuration, by HashKey.
	/// </summary>
	public class IocMasterModel
	{
		private List<IocElement> m_elements = new List<IocElement>();

		public List<IocElement> Elements
		{
			get { return m_elements; }
		}
		public IocSystem Root
		{
			get { return m_elements.Count == 0 ? null : m_elements[0] as IocSystem; }
		}
		/// <summary>
		/// Null when no element has the key.
		/// </summary>
		public IocElement FindElement(string hashKey)
		{
			return m_elements.Find(e => string.Equals(e.HashKey, hashKey, System.StringComparison.OrdinalIgnoreCase));
		}
		public List<IocElement> Children(IocElement parent)
		{
			return m_elements.FindAll(e => e.ParentHashKey == parent.HashKey);
		}
	}
}
