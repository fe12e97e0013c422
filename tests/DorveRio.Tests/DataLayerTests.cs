using System;
using System.IO;
using System.Linq;
using DorveRio.Do;
using Realms;
using Xunit;

namespace DorveRio.Tests.DataLayer
{
    public class DataLayerTests : IDisposable
    {
        readonly string m_Folder = Path.Combine(Path.GetTempPath(), "realm-" + Guid.NewGuid().ToString("N"));

        RealmConfiguration Config => new RealmConfiguration(Path.Combine(m_Folder, "test.realm"));

        public void Dispose()
        {
            if (Directory.Exists(m_Folder))
                Directory.Delete(m_Folder, true);
        }

        [Fact]
        public void AddressWithContactsAndJournalIsStoredAndReadBackAfterReopen()
        {
            using (var realm = Realm.GetInstance(Config))
            {
                var addr = new address { id = 7, name = "Berg", delete_journal_id = new delete_journal { id = 3 } };
                addr.address_contact_list.Add(new address_contact { id = 1, data = "0123" });
                addr.address_contact_list.Add(new address_contact { id = 2, data = "berg@mail.example" });
                using (var write = realm.BeginWrite())
                {
                    realm.Add(addr);
                    write.Commit();
                }
                AssertStored(realm);
            }

            // The last Realm of the file is closed, so this one reads the file into a fresh store.
            using (var realm = Realm.GetInstance(Config))
                AssertStored(realm);
        }

        static void AssertStored(Realm realm)
        {
            var addr = realm.All<address>().Single(a => a.id == 7);
            Assert.True(addr.IsManaged);
            Assert.Equal("Berg", addr.name);
            Assert.Equal(new[] { "0123", "berg@mail.example" }, addr.address_contact_list.Select(c => c.data));
            Assert.Same(realm.All<address_contact>().First(c => c.id == 1), addr.address_contact_list[0]);
            Assert.Equal(3, addr.delete_journal_id.id);
        }

        [Fact]
        public void DeletingALinkedRowClearsTheLink()
        {
            using var realm = Realm.GetInstance(Config);
            var addr = new address { id = 1, delete_journal_id = new delete_journal { id = 9 } };
            using (var write = realm.BeginWrite())
            {
                realm.Add(addr);
                write.Commit();
            }

            using (var write = realm.BeginWrite())
            {
                realm.Remove(addr.delete_journal_id);
                write.Commit();
            }

            Assert.Null(addr.delete_journal_id);
            Assert.Equal(1, realm.All<address>().Count(a => a.delete_journal_id == null));
        }
    }
}
