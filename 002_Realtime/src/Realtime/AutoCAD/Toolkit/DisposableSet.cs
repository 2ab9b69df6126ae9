/*
 * A HashSet of disposables that releases every non-null member in one Dispose call, for example at
 * the end of a using block. Membership follows HashSet equality, so adding an item equal to one
 * already present does not add it again, and the set disposes it only once.
 */
using System;
using System.Collections.Generic;

namespace Realtime.AutoCAD.Toolkit
{
    public class DisposableSet<T> : HashSet<T>, IDisposable where T : IDisposable
    {
        public void Dispose()
        {
            if (this.Count > 0)
            {
                Exception exception = null;
                foreach (IDisposable disposable in this)
                {
                    if (disposable != null)
                    {
                        try
                        {
                            disposable.Dispose();
                        }
                        catch (Exception ex)
                        {
                            // Keep the first error so the remaining items still get disposed.
                            exception = exception ?? ex;
                        }
                    }
                }

                // The set is cleared before the rethrow, so it is empty even after a failure and a
                // second Dispose call does nothing.
                this.Clear();

                // Rethrow the first error once every item has been disposed.
                if (exception != null) throw exception;
            }
        }

        public IEnumerable<T> RemoveRange(IEnumerable<T> items)
        {
            // Removed items are not disposed. The same sequence is returned, so a lazy sequence
            // gets enumerated again by the caller.
            this.ExceptWith(items);
            return items;
        }
    }
}
