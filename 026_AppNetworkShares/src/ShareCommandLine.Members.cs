using System;
using System.Collections;
using System.Management;
using System.Runtime.InteropServices;
using MCommon.LocalShare;
using NETWORKLIST;
using NetFwTypeLib;
using Welvetro;

namespace App.NetworkShares
{
	internal static partial class ShareCommandLine
	{
		// Everyone (S-1-1-0), the trustee of the access rule of a disk share
		private static readonly byte[] SidEveryone = new byte[] { 1, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0 };

		// file and printer sharing rule group of the Windows firewall
		private const string FileAndPrinterSharingGroup = "@FirewallAPI.dll,-28502";

		/// <summary>
		/// Parses the command line and carries out its switch. A missing, unknown or repeated
		/// switch, or a missing or unreadable option, gives InvalidCmdLine.
		/// </summary>
		internal static LocalShareHelper_ReturnValues Run(string[] args)
		{
			string command;
			if (!ShareCommandLine.Parse(args, out command))
			{
				return LocalShareHelper_ReturnValues.InvalidCmdLine;
			}
			try
			{
				switch (command)
				{
					case CreateDiskDriveShare:
						return ShareCommandLine.CreateShare(Value("/Path"), Value("/Name"), Value("/Description"),
							(ShareType)Enum.Parse(typeof(ShareType), Value("/shType")),
							(AccessControlEntryPermissions)Enum.Parse(typeof(AccessControlEntryPermissions), Value("/accessMask")),
							int.Parse(Value("/MaxAllowed")), bool.Parse(Value("/overwrite")));
					case ModifyRightsDiskDriveShare:
						return ShareCommandLine.ModifyShare(Value("/Name"),
							(AccessControlEntryPermissions)Enum.Parse(typeof(AccessControlEntryPermissions), Value("/accessMask")));
					case DeleteDiskDriveShare:
						return ShareCommandLine.DeleteShare(Value("/ShareName"));
					case CreatePrinterShare:
						return ShareCommandLine.SharePrinter("Name", Value("/Name"), true, Value("/ShareName"));
					case DeletePrinterShare:
						return ShareCommandLine.SharePrinter("ShareName", Value("/ShareName"), false, null);
					case EnableAllSharesXp:
						return ShareCommandLine.EnableSharingXP(bool.Parse(Value("/State")), bool.Parse(Value("/SwitchWinFw")));
					case EnableAllSharesOther:
						return ShareCommandLine.EnableSharing(bool.Parse(Value("/State")),
							(LocalShareHelper_Network_Category)Enum.Parse(typeof(LocalShareHelper_Network_Category), Value("/Category")),
							bool.Parse(Value("/SwitchWinFw")));
					case XpDefaultShareEnable:
						return ShareCommandLine.EnableGuest();
					case VistaNetworkChangeCategory:
						return ShareCommandLine.ChangeCategory(new Guid(Value("/VistaNetworkGuid")),
							(LocalShareHelper_Network_Category)Enum.Parse(typeof(LocalShareHelper_Network_Category), Value("/Category")));
					default:
						return LocalShareHelper_ReturnValues.InvalidCmdLine;
				}
			}
			catch (ArgumentException)
			{
				return LocalShareHelper_ReturnValues.InvalidCmdLine;
			}
			catch (FormatException)
			{
				return LocalShareHelper_ReturnValues.InvalidCmdLine;
			}
			catch (OverflowException)
			{
				return LocalShareHelper_ReturnValues.InvalidCmdLine;
			}
			catch (UnauthorizedAccessException)
			{
				return LocalShareHelper_ReturnValues.Access_Denied;
			}
			catch (ManagementException)
			{
				return LocalShareHelper_ReturnValues.Unknown_Failure;
			}
			catch (COMException)
			{
				return LocalShareHelper_ReturnValues.Unknown_Failure;
			}
		}

		/// <summary>
		/// Exactly one of the switches, and options "/Name:value" (the first colon splits); the
		/// options go into arguments.
		/// </summary>
		private static bool Parse(string[] args, out string command)
		{
			command = null;
			ShareCommandLine.arguments = new Hashtable(StringComparer.OrdinalIgnoreCase);
			string[] switches = new string[] { CreateDiskDriveShare, ModifyRightsDiskDriveShare, DeleteDiskDriveShare, CreatePrinterShare,
				DeletePrinterShare, EnableAllSharesXp, EnableAllSharesOther, XpDefaultShareEnable, VistaNetworkChangeCategory };
			foreach (string arg in args)
			{
				int colon = arg.IndexOf(':');
				if (colon > 1 && arg[0] == '/')
				{
					ShareCommandLine.arguments[arg.Substring(0, colon)] = arg.Substring(colon + 1);
				}
				else if (command == null && Array.IndexOf(switches, arg) >= 0)
				{
					command = arg;
				}
				else
				{
					return false;
				}
			}
			return command != null;
		}

		/// <summary>
		/// The value of an option; ArgumentException when it is missing.
		/// </summary>
		private static string Value(string name)
		{
			string value = ShareCommandLine.arguments[name] as string;
			if (value == null)
			{
				throw new ArgumentException(name);
			}
			return value;
		}

		// Win32_Share and Win32_Printer answer with these numbers
		private static LocalShareHelper_ReturnValues FromWmi(object result)
		{
			switch (Convert.ToUInt32(result))
			{
				case 0: return LocalShareHelper_ReturnValues.Success;
				case 2: return LocalShareHelper_ReturnValues.Access_Denied;
				case 9: return LocalShareHelper_ReturnValues.Invalid_Name;
				case 10: return LocalShareHelper_ReturnValues.Invalid_Level;
				case 21: return LocalShareHelper_ReturnValues.Invalid_Parameter;
				case 22: return LocalShareHelper_ReturnValues.Duplicate_Share;
				case 23: return LocalShareHelper_ReturnValues.Redirected_Path;
				case 24: return LocalShareHelper_ReturnValues.Unknown_Device_or_Directory;
				case 25: return LocalShareHelper_ReturnValues.Net_Name_Not_Found;
				default: return LocalShareHelper_ReturnValues.Unknown_Failure;
			}
		}

		// a security descriptor whose DACL allows Everyone the given rights
		private static ManagementObject Access(AccessControlEntryPermissions rights)
		{
			ManagementObject trustee = new ManagementClass("Win32_Trustee").CreateInstance();
			trustee["SID"] = ShareCommandLine.SidEveryone;
			ManagementObject ace = new ManagementClass("Win32_ACE").CreateInstance();
			ace["AccessMask"] = (uint)rights;
			ace["AceFlags"] = 0u;
			ace["AceType"] = 0u;
			ace["Trustee"] = trustee;
			ManagementObject descriptor = new ManagementClass("Win32_SecurityDescriptor").CreateInstance();
			descriptor["ControlFlags"] = 4u;
			descriptor["DACL"] = new object[] { ace };
			return descriptor;
		}

		private static ManagementObject FindShare(string name)
		{
			foreach (ManagementObject share in new ManagementObjectSearcher("SELECT * FROM Win32_Share").Get())
			{
				if (string.Equals((string)share["Name"], name, StringComparison.OrdinalIgnoreCase))
				{
					return share;
				}
			}
			return null;
		}

		/// <summary>
		/// Win32_Share.Create; a share of the same name is replaced when overwrite is set.
		/// </summary>
		private static LocalShareHelper_ReturnValues CreateShare(string path, string name, string description, ShareType type,
			AccessControlEntryPermissions rights, int maxAllowed, bool overwrite)
		{
			ManagementClass shares = new ManagementClass("Win32_Share");
			ManagementBaseObject create = shares.GetMethodParameters("Create");
			create["Path"] = path;
			create["Name"] = name;
			create["Type"] = (uint)type;
			create["Description"] = description;
			create["Access"] = ShareCommandLine.Access(rights);
			if (maxAllowed > 0)
			{
				create["MaximumAllowed"] = (uint)maxAllowed;
			}
			LocalShareHelper_ReturnValues ret = FromWmi(shares.InvokeMethod("Create", create, null)["ReturnValue"]);
			if (ret == LocalShareHelper_ReturnValues.Duplicate_Share && overwrite)
			{
				ret = ShareCommandLine.DeleteShare(name);
				if (ret == LocalShareHelper_ReturnValues.Success)
				{
					ret = FromWmi(shares.InvokeMethod("Create", create, null)["ReturnValue"]);
				}
			}
			return ret;
		}

		private static LocalShareHelper_ReturnValues ModifyShare(string name, AccessControlEntryPermissions rights)
		{
			ManagementObject share = ShareCommandLine.FindShare(name);
			if (share == null)
			{
				return LocalShareHelper_ReturnValues.Net_Name_Not_Found;
			}
			ManagementBaseObject info = share.GetMethodParameters("SetShareInfo");
			info["Access"] = ShareCommandLine.Access(rights);
			return FromWmi(share.InvokeMethod("SetShareInfo", info, null)["ReturnValue"]);
		}

		private static LocalShareHelper_ReturnValues DeleteShare(string name)
		{
			ManagementObject share = ShareCommandLine.FindShare(name);
			if (share == null)
			{
				return LocalShareHelper_ReturnValues.Net_Name_Not_Found;
			}
			return FromWmi(share.InvokeMethod("Delete", null, null)["ReturnValue"]);
		}

		/// <summary>
		/// Shares (under shareName) or unshares the printer whose property key has the value.
		/// </summary>
		private static LocalShareHelper_ReturnValues SharePrinter(string key, string value, bool shared, string shareName)
		{
			foreach (ManagementObject printer in new ManagementObjectSearcher("SELECT * FROM Win32_Printer").Get())
			{
				if (string.Equals(printer[key] as string, value, StringComparison.OrdinalIgnoreCase))
				{
					printer["Shared"] = shared;
					if (shared)
					{
						printer["ShareName"] = shareName;
					}
					printer.Put();
					return LocalShareHelper_ReturnValues.Success;
				}
			}
			return LocalShareHelper_ReturnValues.Net_Name_Not_Found;
		}

		/// <summary>
		/// Windows XP: the firewall's file and printer sharing service on or off, with switchFirewall
		/// the firewall as well.
		/// </summary>
		private static LocalShareHelper_ReturnValues EnableSharingXP(bool state, bool switchFirewall)
		{
			INetFwMgr manager = (INetFwMgr)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr"));
			INetFwProfile profile = manager.LocalPolicy.CurrentProfile;
			bool changed = false;
			foreach (INetFwService service in profile.Services)
			{
				if (service.Type == NET_FW_SERVICE_TYPE_.NET_FW_SERVICE_FILE_AND_PRINT)
				{
					service.Enabled = state;
					changed = service.Enabled == state;
				}
			}
			if (!changed)
			{
				return LocalShareHelper_ReturnValues.EnableSharingNotChanged;
			}
			if (switchFirewall)
			{
				profile.FirewallEnabled = state;
				if (profile.FirewallEnabled != state)
				{
					return LocalShareHelper_ReturnValues.WinFWnotActivated;
				}
			}
			return LocalShareHelper_ReturnValues.Success;
		}

		/// <summary>
		/// From Vista on: the firewall's file and printer sharing rules on or off in the profiles of
		/// the category, with switchFirewall the firewall of these profiles as well.
		/// </summary>
		private static LocalShareHelper_ReturnValues EnableSharing(bool state, LocalShareHelper_Network_Category category, bool switchFirewall)
		{
			INetFwPolicy2 policy = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
			int profiles = 0;
			foreach (LocalShareHelper_Network_Category one in new[] { LocalShareHelper_Network_Category.domainNetwork,
				LocalShareHelper_Network_Category.privateNetwork, LocalShareHelper_Network_Category.publicNetwork })
			{
				if ((category & one) == one)
				{
					profiles |= (int)ShareCommandLine.FirewallProfile(one);
				}
			}
			if (profiles == 0)
			{
				return LocalShareHelper_ReturnValues.Invalid_Parameter;
			}
			policy.EnableRuleGroup(profiles, FileAndPrinterSharingGroup, state);
			if (policy.IsRuleGroupEnabled(profiles, FileAndPrinterSharingGroup) != state)
			{
				return LocalShareHelper_ReturnValues.EnableSharingNotChanged;
			}
			if (switchFirewall)
			{
				foreach (NET_FW_PROFILE_TYPE2_ profile in new[] { NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN,
					NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE, NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC })
				{
					if ((profiles & (int)profile) != 0)
					{
						policy.put_FirewallEnabled(profile, state);
						if (policy.get_FirewallEnabled(profile) != state)
						{
							return LocalShareHelper_ReturnValues.WinFWnotActivated;
						}
					}
				}
			}
			return LocalShareHelper_ReturnValues.Success;
		}

		private static NET_FW_PROFILE_TYPE2_ FirewallProfile(LocalShareHelper_Network_Category category)
		{
			switch (category)
			{
				case LocalShareHelper_Network_Category.domainNetwork:
					return NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN;
				case LocalShareHelper_Network_Category.privateNetwork:
					return NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE;
				default:
					return NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC;
			}
		}

		/// <summary>
		/// Windows XP simple file sharing: the local Guest account (RID 501) is activated.
		/// </summary>
		private static LocalShareHelper_ReturnValues EnableGuest()
		{
			foreach (ManagementObject account in new ManagementObjectSearcher("SELECT * FROM Win32_UserAccount WHERE LocalAccount = TRUE").Get())
			{
				if (((string)account["SID"]).EndsWith("-501", StringComparison.Ordinal))
				{
					account["Disabled"] = false;
					account.Put();
					return LocalShareHelper_ReturnValues.Success;
				}
			}
			return LocalShareHelper_ReturnValues.Unknown_Failure;
		}

		/// <summary>
		/// Sets the category (private, public or domain) of a network of the Network List Manager.
		/// </summary>
		private static LocalShareHelper_ReturnValues ChangeCategory(Guid network, LocalShareHelper_Network_Category category)
		{
			NLM_NETWORK_CATEGORY nlmCategory;
			switch (category)
			{
				case LocalShareHelper_Network_Category.privateNetwork:
					nlmCategory = NLM_NETWORK_CATEGORY.NLM_NETWORK_CATEGORY_PRIVATE;
					break;
				case LocalShareHelper_Network_Category.publicNetwork:
					nlmCategory = NLM_NETWORK_CATEGORY.NLM_NETWORK_CATEGORY_PUBLIC;
					break;
				case LocalShareHelper_Network_Category.domainNetwork:
					nlmCategory = NLM_NETWORK_CATEGORY.NLM_NETWORK_CATEGORY_DOMAIN_AUTHENTICATED;
					break;
				default:
					return LocalShareHelper_ReturnValues.Invalid_Parameter;
			}
			INetwork net = NetworkMonitor.Instance.GetNetworkListManager().GetNetwork(network);
			if (net == null)
			{
				return LocalShareHelper_ReturnValues.Net_Name_Not_Found;
			}
			net.SetCategory(nlmCategory);
			return LocalShareHelper_ReturnValues.Success;
		}
	}
}
