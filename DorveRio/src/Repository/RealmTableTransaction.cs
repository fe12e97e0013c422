/*
 * Adapts a Realm Transaction to ITableTransaction by forwarding Commit, Rollback and Dispose.
 * Disposing without Commit rolls the write back, which the using blocks across the repositories
 * rely on.
 */
namespace DorveRio.Repository
{
    using Realms;
    using Calnotor.TableObjects;

    public class RealmTableTransaction : ITableTransaction
    {

        #region Private Fields

        private readonly Transaction m_InnerTransaction;

        #endregion

        #region Construction

        public RealmTableTransaction(Transaction innerTransaction)
        {
            m_InnerTransaction = innerTransaction;
        }

        #endregion


        #region Public Methods

        public void Commit()
        {
            m_InnerTransaction.Commit();
        }

        public void Rollback()
        {
            m_InnerTransaction.Rollback();
        }

        public void Dispose()
        {
            m_InnerTransaction.Dispose();
        }

        #endregion
    }
}
