// Stand-in for Realms.Weaving of the Realm .NET database: the helper interface of woven data classes.
namespace Realms.Weaving
{
	public interface IRealmObjectHelper
	{
		RealmObject CreateInstance();

		void CopyToRealm(RealmObject instance, bool update, bool skipDefaults);

		bool TryGetPrimaryKeyValue(RealmObject instance, out object value);
	}
}
