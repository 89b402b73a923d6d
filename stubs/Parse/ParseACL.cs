// Stand-in for the Parse SDK's ParseACL: stored with the object, not enforced.
using Newtonsoft.Json.Linq;

namespace Parse
{
	public class ParseACL
	{
		ParseUser owner;
		string ownerId;

		public ParseACL() { }
		public ParseACL(ParseUser owner) { this.owner = owner; }

		public bool PublicReadAccess { get; set; }
		public bool PublicWriteAccess { get; set; }

		internal JObject Encode()
		{
			var o = new JObject();
			if (PublicReadAccess || PublicWriteAccess) o["*"] = Access(PublicReadAccess, PublicWriteAccess);
			var id = owner != null ? owner.ObjectId : ownerId;
			if (id != null) o[id] = Access(true, true);
			return o;
		}

		static JObject Access(bool read, bool write)
		{
			var o = new JObject();
			if (read) o["read"] = true;
			if (write) o["write"] = true;
			return o;
		}

		internal static ParseACL Decode(JObject o)
		{
			if (o == null) return null;
			var a = new ParseACL();
			foreach (var p in o.Properties())
			{
				// Every entry other than "*" is read as the one owner with full access. The SDK's
				// ACL keeps separate read and write rights for each user and role.
				if (p.Name != "*") a.ownerId = p.Name;
				else
				{
					a.PublicReadAccess = p.Value["read"] != null;
					a.PublicWriteAccess = p.Value["write"] != null;
				}
			}
			return a;
		}
	}
}
