/*
 * Holds the description of one network share as returned by a share enumeration. A full
 * constructor serves detailed info levels, and a short one carries only type, name and remark.
 * ToString prints most fields on one line for logging.
 */
namespace Welvetro.MInfraIS2.NetBios
{
using System.Runtime.Serialization;
using System.ServiceModel;

    /// <summary>
    /// holds share info
    /// </summary>
	[DataContract]
	public sealed class ShareInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="localPath"></param>
        /// <param name="remark"></param>
        /// <param name="currentUses"></param>
        /// <param name="maxUses"></param>
        /// <param name="passwd"></param>
        /// <param name="permissions"></param>
		public ShareInfo(NetShareEnumShareType type, string name, string localPath, string remark, uint currentUses, uint maxUses, string passwd, uint permissions)
		{
			// The full form copies every argument as given, with no range checks.
			this.sharetype = type;
			this.shareName = name;
			this.shareLocalPath = localPath;
			this.shareRemark = remark;
			this.shareCurrent_uses = currentUses;
			this.shareMax_uses = maxUses;
			this.sharePasswd = passwd;
			this.sharePermissions = permissions;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="remark"></param>
		public ShareInfo(NetShareEnumShareType type, string name, string remark)
		{
			// The short form leaves localPath and passwd null, and leaves both use counts and the
			// permissions at zero.
			this.sharetype = type;
			this.shareName = name;
			this.shareRemark = remark;
		}

		private NetShareEnumShareType _type;
		private string _name;
		private string _localPath;
		private string _remark;
		private uint _currentUses;
		private uint _maxUses;
		private string _passwd;
		private uint _permissions;
		/// <summary>
		/// The Order values follow the full constructor's parameter order, one through eight.
		/// </summary>
		[DataMember(Order=1)]
        public NetShareEnumShareType sharetype { get { return this._type; } set { this._type = value; } }
		[DataMember(Order=2)]
        public string shareName { get { return this._name; } set { this._name = value; } }
		[DataMember(Order=3)]
        public string shareLocalPath { get { return this._localPath; } set { this._localPath = value; } }
		[DataMember(Order=4)]
        public string shareRemark { get { return this._remark; } set { this._remark = value; } }
		[DataMember(Order=5)]
        public uint shareCurrent_uses { get { return this._currentUses; } set { this._currentUses = value; } }
		[DataMember(Order=6)]
        public uint shareMax_uses { get { return this._maxUses; } set { this._maxUses = value; } }
		[DataMember(Order=7)]
        public string sharePasswd { get { return this._passwd; } set { this._passwd = value; } }
		[DataMember(Order=8)]
        public uint sharePermissions { get { return this._permissions; } set { this._permissions = value; } }

		/// <summary>
		/// Leaves out sharePasswd and sharePermissions. Null strings print as nothing after their
		/// labels, so a share from the short constructor reads "... LocalPath:  Remark:
		/// &lt;remark&gt; CurrentUses: 0 MaxUses: 0".
		/// </summary>
		public override string ToString()
		{
			return ("ShareType: " + this.sharetype + " Name: " + this.shareName + " LocalPath: " + this.shareLocalPath + " Remark: " + this.shareRemark + " CurrentUses: " + this.shareCurrent_uses + " MaxUses: " + this.shareMax_uses);
		} 
	}
}
