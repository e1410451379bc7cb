/*
 * A list of championship Users behind checks that tolerate a missing list. Every method except
 * Sort first tests isValid; after Destroy drops the list, they return null or do nothing. Lookups
 * scan in order and return the first User that matches the local-player flag, the account id or
 * the seed number. Removals hand back the removed User, or null when none matched. Sort orders
 * users by join time through a private comparison.
 */
using System.Collections.Generic;

namespace EventMode
{
    namespace Championship
    {
        public class UserList
        {
            /// <summary>
            /// The capacity is only a size hint for the inner List; the default 0 starts it empty.
            /// </summary>
            public UserList(int capacity = 0)
            {
                users = new List<User>(capacity);
            }

            private List<User> users = null;
            /// <summary>
            /// Goes through Get, so an index at or past Count yields null instead of throwing.
            /// </summary>
            public User this[int i] { get { return Get(i); } }
            /// <summary>
            /// Reports 0 once Destroy has set the inner list to null.
            /// </summary>
            public int Count { get { return null == users ? 0 : users.Count; } }
            public bool isValid { get { return null == users ? false : true; } }

            /// <summary>
            /// After this, Add is ignored and every lookup returns null, because isValid is false.
            /// </summary>
            public void Destroy()
            {
                Clear();
                users = null;
            }

            public void Clear()
            {
                if(false == isValid)
                {
                    return;
                }

                users.Clear();
            }

            public void Add(User user)
            {
                // Null users are dropped. Nothing checks accountID, so duplicates can be added,
                // and Find and Remove then act on the earliest one.
                if(false == isValid || null == user)
                {
                    return;
                }

                users.Add(user);
            }

            public User Get(int index)
            {
                if(false == isValid)
                {
                    return null;
                }

                // An index equal to or above Count returns null; for example, index 3 in a list of
                // 3 gives null.
                return index < Count ? users[index] : null;
            }

            public User GetUser()
            {
                if(false == isValid)
                {
                    return null;
                }

                foreach(var user in users)
                {
                    if(user.isUser)
                    {
                        return user;
                    }
                }

                return null;
            }

            public User Find(int accountID)
            {
                if(false == isValid)
                {
                    return null;
                }

                foreach(var user in users)
                {
                    if(accountID == user.accountID)
                    {
                        return user;
                    }
                }

                return null;
            }

            public User FindBySeedNo(int seedNo)
            {
                if(false == isValid)
                {
                    return null;
                }

                foreach(var user in users)
                {
                    if(seedNo == user.seedNo)
                    {
                        return user;
                    }
                }

                return null;
            }

            public User Remove(int accountID)
            {
                if(false == isValid)
                {
                    return null;
                }

                User removeUser = null;
                // The loop breaks right after List.Remove, so the enumerator is not advanced over
                // the changed list. Only the first User with that accountID is removed.
                foreach(var user in users)
                {
                    if(accountID == user.accountID)
                    {
                        removeUser = user;
                        users.Remove(user);
                        break;
                    }
                }

                return removeUser;
            }

            public User RemoveAt(int index)
            {
                if(false == isValid)
                {
                    return null;
                }

                // Get checks the bounds first, so an out-of-range index removes nothing and
                // returns null.
                var user = Get(index);
                if(null != user)
                {
                    users.RemoveAt(index);
                }

                return user;
            }

            public void Sort()
            {
                users.Sort(SortingByJoinTime);
            }

            /// <summary>
            /// Earlier join times sort first: a user joined at 09:00 precedes one at 10:00. Equal
            /// times return 0, and List.Sort is unstable, so their order may change.
            /// </summary>
            private int SortingByJoinTime(User lval, User rval)
            {
                if(lval.joinTime.ToOADate() < rval.joinTime.ToOADate())
                {
                    return -1;
                }
                else if(lval.joinTime.ToOADate() > rval.joinTime.ToOADate())
                {
                    return 1;
                }

                return 0;
            }
        }
    }
}
