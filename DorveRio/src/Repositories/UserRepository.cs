/*
 * Gives user lookups over the users that are not deleted. Search narrows by words in the username
 * and sorts by username, IsEmpty reports whether any user exists, and FindUserById fetches one
 * user by id.
 */
using System;
using System.Linq;
using Realms;
using Calnotor.BO;
using DorveRio.Common;
using DorveRio.Do;

namespace DorveRio.Repositories
{
    public class UserRepository : IPageRepository<user>
    {
        public IQueryable<user> All()
        {
            return CommonSettings.DbRepository.All<user>().Where(a=> a.delete_journal_id == null);
        }

        public IQueryable<user> Search(SearchContext context)
        {
            var query = this.All();

            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                var splitText = Ui.Utilities.HelpClass.HelperClass.GetSplitWord(context.SearchText, true);

                foreach (var word in splitText)
                {
                    System.Linq.Expressions.Expression<Func<user, bool>> expr = 
                        o => o.username.Contains(word, StringComparison.OrdinalIgnoreCase);

                    // Every word must occur in the username, ignoring case.
                    query = query.Where(expr);
                }
            }

            return query.OrderBy(u=> u.username);
        }

        public bool IsEmpty()
        {
            // Deleted users do not count, so a store that holds only deleted users is reported as
            // empty.
            return !this.All().Any();
        }

        public user FindUserById(long userId)
        {
            // Ids of zero or below are rejected. An unknown id gives null, and SingleOrDefault
            // throws if two users share the id.
            if (userId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }

            return All().SingleOrDefault(u => u.id == userId);
        }

        public string GetObjectValue(object objectInfo)
        {
            return (objectInfo as user).username;
        }
    }
}
