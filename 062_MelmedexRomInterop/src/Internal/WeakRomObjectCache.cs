using Melmedex.Rom.Interop.Common;
using System;
using System.Collections.Generic;

namespace Melmedex.Rom.Interop.Internal
{
    /// <summary>
    /// Provides the functionality for caching weak references to RomObjects.
    /// </summary>
    internal sealed class WeakRomObjectCache
    {
      /// <summary>
      /// Storage for cached objects.
      /// </summary>
      private readonly Dictionary<nint, WeakReference> _cache = new();

        /// <summary>
        /// Removes cached object from the cache, if contained.
        /// </summary>
        /// <param name="objPtr">Pointer to the RomObject.</param>
        public void Remove(nint objPtr)
        {
            // A zero handle is never stored by Push, so there is nothing to remove for it.
            if (objPtr != IntPtr.Zero)
                _cache.Remove(objPtr);
        }

        /// <summary>
        /// Cache a weak reference to an object.
        /// </summary>
        /// <param name="obj">Rom object to cache.</param>
        public void Push(RomObject obj)
        {
            // Only makes sense for valid pointers.
            if (obj.Ptr == IntPtr.Zero)
                return;

            // Remove old object if any.
            _cache.Remove(obj.Ptr);

            // Remove comes first because Dictionary.Add throws on a duplicate key, so a newer
            // wrapper replaces a stale entry for the same handle.
            _cache.Add(obj.Ptr, new WeakReference(obj));
        }

        /// <summary>
        /// Gets an object from the cache, if it is contained and alive. Removes
        /// from cache any invalidated reference.
        /// </summary>
        /// <typeparam name="T">Rom object type.</typeparam>
        /// <param name="ptr">Rom object pointer.</param>
        public T? Pull<T>(nint ptr) where T : RomObject
        {
            // Only sealed types are accepted, so a cached object is either exactly T or a
            // mismatch, and a base-typed request cannot match an unrelated subclass.
            if (!typeof(T).IsSealed)
            {
                throw new Exception(
                  "ROMApi internal error: tried to create a not sealed object.");
            }

            if (_cache.TryGetValue(ptr, out var weakRef))
            {
                // A dead target or one of another type is treated as absent, and the entry is
                // dropped so the next Push can replace it.
                if (weakRef.Target is T t && weakRef.IsAlive) return t;

                // Cached reference has been deleted, remove it from here.
                _cache.Remove(ptr);
            }

            // A null return tells the caller to build a fresh wrapper, and the caller is expected
            // to Push it.
            return null;
          }
      }
}
