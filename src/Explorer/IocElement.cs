using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// An element of the I/O configuration: the system, an interface, an instrument or a VISA
	/// alias. HashKey names it uniquely in the master model and never changes; ParentHashKey names
	/// its parent. Name is the label the user may change.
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
		/// <summary>
		/// The properties the user edits in the properties dialog; saved with the configuration.
		/// </summary>
		public Dictionary<string, string> Properties
		{
			get { return m_properties; }
		}
		public virtual bool IsPxi
		{
			get { return false; }
		}
		/// <summary>
		/// Not found or not answering at the last discovery.
		/// </summary>
		public bool Failed { get; set; }
		/// <summary>
		/// Its identity changed since it was configured; cleared by accepting the changes.
		/// </summary>
		public bool Warning { get; set; }
		/// <summary>
		/// Ignored by the user: discovery leaves it as it is.
		/// </summary>
		public bool Disabled { get; set; }
		/// <summary>
		/// Shared by the running remote I/O server.
		/// </summary>
		public bool RemotelyShared { get; set; }
		public virtual bool IsReadOnly
		{
			get { return false; }
		}
		/// <summary>
		/// The read-only facts the properties view shows above the editable properties.
		/// </summary>
		public virtual List<KeyValuePair<string, string>> Details
		{
			get { return new List<KeyValuePair<string, string>>(); }
		}
		public virtual IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocMasterModel model, ApplicationServices services)
		{
			return new IocElementPropertiesDialog(this, model, "Name:");
		}
		public virtual IocElementPropertiesView CreateDefaultPropertiesView(IocMasterModel model, ApplicationServices services)
		{
			return new IocElementPropertiesView(this);
		}
		/// <summary>
		/// A copy with its own properties, for the undo snapshot.
		/// </summary>
		public IocElement Clone()
		{
			IocElement copy = (IocElement)MemberwiseClone();
			copy.m_properties = new Dictionary<string, string>(m_properties);
			return copy;
		}
		/// <summary>
		/// The tree text: the name, followed by the key when the user renamed it.
		/// </summary>
		public override string ToString()
		{
			return m_name == m_hashKey ? m_name : m_name + " (" + m_hashKey + ")";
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
		public const string SiclInterfaceId = "SICL Interface ID";
		private string m_interfaceType;

		public IocInterface(string visaInterfaceName, string interfaceType, string parentHashKey)
			: base(visaInterfaceName, parentHashKey, visaInterfaceName)
		{
			m_interfaceType = interfaceType;
			Properties[SiclInterfaceId] = visaInterfaceName.ToLowerInvariant();
		}
		public string InterfaceType
		{
			get { return m_interfaceType; }
		}
		public override bool IsPxi
		{
			get { return m_interfaceType == "PXI"; }
		}
		public override List<KeyValuePair<string, string>> Details
		{
			get
			{
				List<KeyValuePair<string, string>> details = base.Details;
				details.Add(new KeyValuePair<string, string>("VISA Interface ID", HashKey));
				details.Add(new KeyValuePair<string, string>("Interface type", m_interfaceType));
				return details;
			}
		}
		/// <summary>
		/// Null when the interface can take the VISA address, else why it cannot: the address must
		/// name this interface.
		/// </summary>
		public string CheckAddress(string address)
		{
			string[] fields = address.Trim().Split(new string[] { "::" }, StringSplitOptions.None);
			if (!string.Equals(fields[0], HashKey, StringComparison.OrdinalIgnoreCase))
			{
				return string.Format("The address must begin with {0}::", HashKey);
			}
			return null;
		}
	}

	/// <summary>
	/// A device on an interface; its HashKey is its VISA address.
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
		/// <summary>
		/// A new instrument on the interface, named by the model of its *IDN? answer (or its
		/// address when it did not answer, which marks it failed).
		/// </summary>
		public static IocInstrument Create(IocInterface intf, string visaAddress, string idn)
		{
			IocInstrument instrument = intf.InterfaceType == "TCPIP"
				? new IocInstrumentTcpip(visaAddress, intf.HashKey, visaAddress)
				: new IocInstrument(visaAddress, intf.HashKey, visaAddress);
			instrument.Idn = idn;
			instrument.Failed = idn == null;
			if (instrument.IdnModelNumber.Length > 0) instrument.Name = instrument.IdnModelNumber;
			return instrument;
		}
		/// <summary>
		/// The *IDN? answer: maker, model, serial number, firmware.
		/// </summary>
		public string Idn { get; set; }
		public string IdnModelNumber
		{
			get { return IdnField(1); }
		}
		public override bool IsPxi
		{
			get { return VisaAddress.StartsWith("PXI", StringComparison.OrdinalIgnoreCase); }
		}
		public override List<KeyValuePair<string, string>> Details
		{
			get
			{
				List<KeyValuePair<string, string>> details = base.Details;
				details.Add(new KeyValuePair<string, string>("VISA address", VisaAddress));
				details.Add(new KeyValuePair<string, string>("Manufacturer", IdnField(0)));
				details.Add(new KeyValuePair<string, string>("Model", IdnField(1)));
				details.Add(new KeyValuePair<string, string>("Serial number", IdnField(2)));
				details.Add(new KeyValuePair<string, string>("Firmware", IdnField(3)));
				return details;
			}
		}
		private string IdnField(int index)
		{
			string[] fields = (Idn ?? string.Empty).Split(',');
			return fields.Length > index ? fields[index].Trim() : string.Empty;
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
		/// The host field of the address, e.g. 127.0.0.1 in TCPIP0::127.0.0.1::5025::SOCKET.
		/// </summary>
		public string Host
		{
			get
			{
				string[] fields = VisaAddress.Split(new string[] { "::" }, StringSplitOptions.None);
				return fields.Length > 1 ? fields[1] : string.Empty;
			}
		}
		/// <summary>
		/// A LAN instrument (VXI-11 or HiSLIP) has a web interface; a raw socket does not.
		/// </summary>
		public static bool IsLanInstr(IocInstrumentTcpip instr)
		{
			return instr != null && !instr.VisaAddress.EndsWith("::SOCKET", StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>
	/// A VISA alias: another name for its parent instrument's address. The alias is its Name.
	/// </summary>
	public class IocVisaAlias : IocElement
	{
		public IocVisaAlias(string alias, string parentHashKey)
			: base(alias, parentHashKey, alias)
		{
		}
		public string VisaAlias
		{
			get { return Name; }
		}
		public override List<KeyValuePair<string, string>> Details
		{
			get
			{
				List<KeyValuePair<string, string>> details = base.Details;
				details.Add(new KeyValuePair<string, string>("VISA address", ParentHashKey));
				return details;
			}
		}
		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocMasterModel model, ApplicationServices services)
		{
			return new IocElementPropertiesDialog(this, model, "VISA alias:");
		}
		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// A node of the explorer tree, holding its element; the text tells its state.
	/// </summary>
	public class IxTreeNode : TreeNode
	{
		private IocElement m_iocElement;

		public IxTreeNode(IocElement iocElement) : base(iocElement.ToString())
		{
			m_iocElement = iocElement;
			if (iocElement.Disabled) Text += " [ignored]";
			else if (iocElement.Failed) Text += " [failed]";
			else if (iocElement.Warning) Text += " [changed]";
			if (iocElement.RemotelyShared) Text += " [shared]";
		}
		public IocElement IocElement
		{
			get { return m_iocElement; }
		}
	}

	/// <summary>
	/// Every element of the configuration, the root system first.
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
		/// The element with the key, or else with that name (an alias or a label); null when none.
		/// </summary>
		public IocElement FindElement(string key)
		{
			return m_elements.Find(e => string.Equals(e.HashKey, key, StringComparison.OrdinalIgnoreCase))
				?? m_elements.Find(e => string.Equals(e.Name, key, StringComparison.OrdinalIgnoreCase));
		}
		public List<IocElement> Children(IocElement parent)
		{
			return m_elements.FindAll(e => e.ParentHashKey == parent.HashKey);
		}
		/// <summary>
		/// Removes the element with everything below it.
		/// </summary>
		public void Remove(IocElement element)
		{
			foreach (IocElement child in Children(element))
			{
				Remove(child);
			}
			m_elements.Remove(element);
		}
		public IocMasterModel Clone()
		{
			IocMasterModel copy = new IocMasterModel();
			m_elements.ForEach(e => copy.m_elements.Add(e.Clone()));
			return copy;
		}
	}
}
