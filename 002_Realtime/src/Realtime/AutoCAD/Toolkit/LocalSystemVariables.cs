/*
 * Keeps a dynamic, disposable set of LocalSystemVariable objects keyed by name, ignoring case.
 * Reads go straight to LocalSystemVariable.GetValue. Writes either register a new
 * LocalSystemVariable for an unseen name or update an existing one through SetValue. Disposing
 * releases the registered variables, newest first, and then sets the collection to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;

namespace Realtime.AutoCAD.Toolkit
{
    public class LocalSystemVariables : DynamicObject, IDisposable, IEnumerable<LocalSystemVariable>
    {
        private Collection items = new Collection();

        public LocalSystemVariables()
        {
        }

        public bool Contains(string name)
        {
            return this.items.Contains(name);
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // A null value makes this return false, so the dynamic binder reports the member as
            // missing.
            result = LocalSystemVariable.GetValue(binder.Name, false);
            return result != null;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            this[binder.Name] = value;
            return true;
        }

        public object this[string name]
        {
            get { return LocalSystemVariable.GetValue(name, true); }
            set
            {
                // Only the first write for a name, in any casing, creates a LocalSystemVariable;
                // later writes go through SetValue.
                if (!items.Contains(name))
                    items.Add(new LocalSystemVariable(name, value));
                else
                    LocalSystemVariable.SetValue(name, value);
            }
        }

        public void Remove(string name)
        {
            this.items.Remove(name);
        }

        public void Clear()
        {
            this.items.Clear();
        }

        public int Count { get { return this.items.Count; } }

        public void Dispose()
        {
            if (this.items != null)
            {
                try
                {
                    // The collection is reversed so variables are disposed in the opposite order
                    // they were added: A then B is disposed as B, A.
                    using (IEnumerator<LocalSystemVariable> e = this.items.Reverse().GetEnumerator())
                    {
                        DisposeNext(e);
                    }
                }
                finally
                {
                    // This runs in finally so a repeated Dispose call does nothing, even after a
                    // disposal threw.
                    this.items = null;
                }
            }
        }

        private void DisposeNext(IEnumerator<IDisposable> e)
        {
            while (e.MoveNext())
            {
                try
                {
                    e.Current.Dispose();
                }
                catch
                {
                    // The remaining variables are still disposed before rethrowing. If A and C
                    // both throw, C's exception is the one that escapes.
                    DisposeNext(e);
                    throw;
                }
            }
        }

        class Collection : KeyedCollection<string, LocalSystemVariable>
        {

            public Collection() : base(StringComparer.OrdinalIgnoreCase)
            {
            }

            protected override string GetKeyForItem(LocalSystemVariable value)
            {
                // The key is upper-cased and compared with OrdinalIgnoreCase, so "Osmode" and
                // "OSMODE" share one entry.
                return value.Name.ToUpper();
            }
        }

        public IEnumerator<LocalSystemVariable> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
