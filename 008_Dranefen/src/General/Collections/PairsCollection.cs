using System;
using System.Collections.Generic;
using System.Text;


namespace Dranefen.General.Collections
{
    /// <summary>
    /// Class of 1-1 collection which can serve as two-way access collection.
    /// </summary>
    public sealed class PairsCollection<T1, T2> : IEnumerable<KeyValuePair<T1, T2>>
    {
        /// <summary>
        /// Both dictionaries always hold the same pairs in mirrored form; every change must update
        /// both.
        /// </summary>
        private Dictionary<T1, T2> m_T1T2Connector = new Dictionary<T1, T2>();
        private Dictionary<T2, T1> m_T2T1Connector = new Dictionary<T2, T1>();


        /// <summary>
        /// Initializes a new instance of PairsCollection.
        /// </summary>
        public PairsCollection()
        {
            // With equal types the T1 and T2 overloads of the indexer, Remove, Contains and
            // GetMember would be ambiguous. That is why construction with equal types is refused.
            if (typeof(T1) == typeof(T2)) throw new Exception("Members cannot be of the same type");
        }


        /// <summary>
        /// Initializes a new instance of PairsCollection containing the specified elements.
        /// </summary>
        public PairsCollection(PairsCollection<T1, T2> collection) : this()
        {
            // Pairs are added one by one through Add, so the copy goes through the same null and
            // duplicate checks.
            foreach (KeyValuePair<T1, T2> kvp in collection)
            {
                this.Add(kvp.Key, kvp.Value);
            }
        }


        public int Count
        {
            // Either dictionary gives the same count, since both always hold the same pairs.
            get { return m_T1T2Connector.Count; }
        }

        /// <summary>
        /// Gets item of the first member type by its corresponding second member type.
        /// </summary>
        public T1 this[T2 secondMember]
        {
            get { return GetMember(secondMember); }
        }

        /// <summary>
        /// Gets item of the second member type by its corresponding first member type.
        /// </summary>
        public T2 this[T1 firstMember]
        {
            get { return GetMember(firstMember); }
        }


        /// <summary>
        /// Add a pair of first member and second member to the collection.
        /// </summary>
        /// <param name="firstMember">The first member.</param>
        /// <param name="secondMember">The second member.</param>
        public void Add(T1 firstMember, T2 secondMember)
        {
            // Dictionary keys cannot be null, and each member is a key in one of the two maps.
            if (firstMember == null || secondMember == null)
            {
                string exceptionStr = @"TQBlAG0AYgBlAHIAcwAgAGMAYQBuAG4AbwB0ACAAYgBlACAAbgB1AGwAbAA=";
                throw new Exception(Encoding.Unicode.GetString(Convert.FromBase64String(exceptionStr)));
            }

            // Both sides are checked before anything is added. A rejected pair therefore leaves
            // neither dictionary changed, and the one-to-one rule holds.
            if (this.m_T1T2Connector.ContainsKey(firstMember) || this.m_T2T1Connector.ContainsKey(secondMember))
                throw new Exception("An error occured while trying to add.\nOne of the members already exists in list");

            this.m_T1T2Connector.Add(firstMember, secondMember);
            this.m_T2T1Connector.Add(secondMember, firstMember);
        }

        /// <summary>
        /// Removes pair of first and second members, searching by fitst member.
        /// </summary>
        /// <param name="firstMember">First member.</param>
        public void Remove(T1 firstMember)
        {
            if (this.m_T1T2Connector.ContainsKey(firstMember))
            {
                // The partner value is read before its own key is removed, so the reverse entry
                // can still be found.
                this.m_T2T1Connector.Remove(this.m_T1T2Connector[firstMember]);
                this.m_T1T2Connector.Remove(firstMember);
            }
            else
            {
                string exceptionStr = @"QQBuACAAZQByAHIAbwByACAAbwBjAGMAdQByAGUAZAAgAHcAaABpAGwAZQAgAHQAcgB5AGkAbgBnACAAdABvACAAYQB0AHQAYQBjAGgALgANAAoATQBlAG0AYgBlAHIAIABkAG8AZQBzACAAbgBvAHQAIABlAHgAaQBzAHQAcwAgAGkAbgAgAGwAaQBzAHQA";
                throw new Exception(Encoding.Unicode.GetString(Convert.FromBase64String(exceptionStr)));
            }
        }
        
        /// <summary>
        /// Removes pair of first and second members, searching by second member.
        /// </summary>
        /// <param name="secondMember">Second member.</param>
        public void Remove(T2 secondMember)
        {
            if (this.m_T2T1Connector.ContainsKey(secondMember))
            {
                // Same order as the other Remove: the partner is looked up first, then the entry
                // is removed.
                this.m_T1T2Connector.Remove(this.m_T2T1Connector[secondMember]);
                this.m_T2T1Connector.Remove(secondMember);
            }
            else
            {
                string exceptionStr = @"QQBuACAAZQByAHIAbwByACAAbwBjAGMAdQByAGUAZAAgAHcAaABpAGwAZQAgAHQAcgB5AGkAbgBnACAAdABvACAAYQB0AHQAYQBjAGgALgANAAoATQBlAG0AYgBlAHIAIABkAG8AZQBzACAAbgBvAHQAIABlAHgAaQBzAHQAcwAgAGkAbgAgAGwAaQBzAHQA";
                throw new Exception(Encoding.Unicode.GetString(Convert.FromBase64String(exceptionStr)));
            }
        }


        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        public void Clear()
        {
            this.m_T1T2Connector.Clear();
            this.m_T2T1Connector.Clear();
        }


        /// <summary>
        /// Determines whether a member of the first type is in collection.
        /// </summary>
        /// <param name="firstMember">The member to find.</param>
        /// <returns>True if found or false otherwise.</returns>
        public bool Contains(T1 firstMember)
        {
            return m_T1T2Connector.ContainsKey(firstMember);
        }

        /// <summary>
        /// Determines whether a member of the second type is in collection.
        /// </summary>
        /// <param name="secondMember">The member to find.</param>
        /// <returns>True if found or false otherwise.</returns>
        public bool Contains(T2 secondMember)
        {
            return m_T2T1Connector.ContainsKey(secondMember);
        }


        /// <summary>
        /// Gets member of the second type that is connected to the specified instance of the first type.
        /// </summary>
        /// <param name="firstMember">The instance of the first type.</param>
        /// <returns>An instance of the second type.</returns>
        public T2 GetMember(T1 firstMember)
        {
            if (Contains(firstMember))
            {
                return m_T1T2Connector[firstMember];
            }
            else
            {
                string exceptionStr = @"TQBlAG0AYgBlAHIAIABkAG8AZQBzACAAbgBvAHQAIABlAHgAaQBzAHQAIABpAG4AIABjAG8AbABsAGUAYwB0AGkAbwBuAA==";
                throw new Exception(Encoding.Unicode.GetString(Convert.FromBase64String(exceptionStr)));
            }
        }

        /// <summary>
        /// Gets member of the first type that is connected to the specified instance of the second type.
        /// </summary>
        /// <param name="secondMember">The instance of the second type.</param>
        /// <returns>An instance of the first type.</returns>
        public T1 GetMember(T2 secondMember)
        {
            if (Contains(secondMember))
            {
                return m_T2T1Connector[secondMember];
            }
            else
            {
                string exceptionStr = @"TQBlAG0AYgBlAHIAIABkAG8AZQBzACAAbgBvAHQAIABlAHgAaQBzAHQAIABpAG4AIABjAG8AbABsAGUAYwB0AGkAbwBuAA==";
                throw new Exception(Encoding.Unicode.GetString(Convert.FromBase64String(exceptionStr)));
            }
        }


        /// <summary>
        /// Gets the instance of the second type that is connected to the specified instance of the first type, or the default
        /// value of the second type if the operation failed.
        /// </summary>
        /// <param name="firstMember">Instance of the first type.</param>
        /// <param name="secondMember">The resulted secondMember type.</param>
        public void TryGetMember(T1 firstMember, out T2 secondMember)
        {
            // On a miss, the out value is the type's default, such as null or 0, and no exception
            // is thrown.
            this.m_T1T2Connector.TryGetValue(firstMember, out secondMember);
        }

        /// <summary>
        /// Gets the instance of the first type that is connected to the specified instance of the second type, or the
        /// default value of the first type if the operation failed.
        /// </summary>
        /// <param name="secondMember">Instance of the second type.</param>
        /// <param name="firstMember">The resulted first member type.</param>
        public void TryGetMember(T2 secondMember, out T1 firstMember)
        {
            this.m_T2T1Connector.TryGetValue(secondMember, out firstMember);
        }


        /// <summary>
        /// IEnumerator getter for ForEach operator.
        /// </summary>
        /// <returns>IEnumerator object.</returns>
        public IEnumerator<KeyValuePair<T1, T2>> GetEnumerator()
        {
            // Pairs are enumerated from the first-to-second map in dictionary order. Add and
            // Remove during enumeration invalidate the enumerator.
            return m_T1T2Connector.GetEnumerator();
        }

        /// <summary>
        /// IEnumerator getter for ForEach operator.
        /// </summary>
        /// <returns>IEnumerator object.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_T1T2Connector.GetEnumerator();
        }
    }
}
