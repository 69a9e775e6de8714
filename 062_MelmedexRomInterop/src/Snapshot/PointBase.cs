using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Snapshot
{
    /// <summary>
    /// General point on the ND parameter space.
    /// </summary>
    public class PointBase : Common.RomObject
    {
      /// <summary>
      /// Constructs PointBase using the given pointer to a rom object.
      /// </summary>
      /// <param name="ptr">Pointer to the underlying native RomObject.</param>
      protected PointBase(nint ptr) : base(ptr)
      {
      }

      /// <summary>
      /// Clears all point data.
      /// </summary>
      /// <exception cref="Common.RomInteropException">
      /// Can throw exceptions depending on the current state of the API.
      /// </exception>
      public void Clear()
      {
        // Clear resets the native point data in place, so every wrapper sharing this handle sees
        // the change.
        DoCall(Wrapper.RomPointClear);
      }

      /// <summary>
      /// Copies values from this point into the other point.
      /// </summary>
      /// <param name="other">Point to copy the values into.</param>
      /// <exception cref="Common.RomInteropException">
      /// Can throw exceptions depending on the current state of the API.
      /// </exception>
      public void CopyTo(PointBase other)
      {
        // The copy goes from this point into other, so other is overwritten and this point stays
        // as it was.
        DoCall(Wrapper.RomPointCopyTo, other.Ptr);
      }

      /// <summary>
      /// Compares two points. Two points are considered equal if both have the
      /// same values.
      /// </summary>
      /// <param name="other">Point to compare with.</param>
      /// <returns>True if equals.</returns>
      /// <exception cref="Common.RomInteropException">
      /// Can throw exceptions depending on the current state of the API.
      /// </exception>
      public bool Equals(PointBase other)
      {
        // This overload compares native values rather than references, and it does not override
        // object.Equals or GetHashCode.
        return DoCallRet<nint, bool>(Wrapper.RomPointEquals, other.Ptr);
      }

      /// <summary>
      /// Gets the value of a parameter.
      /// </summary>
      /// <param name="parameterId">Parameter identifier.</param>
      /// <returns>Value.</returns>
      /// <exception cref="Common.RomInteropException">
      /// Can throw exceptions depending on the current state of the API.
      /// </exception>
      public double GetValue(string parameterId)
      {
        // Reading a parameter that has no value goes through the throwing path, so use TryGetValue
        // when a parameter may be unset.
        return DoCallRet<string, double>(Wrapper.RomPointGetValue, parameterId);
      }

      /// <summary>
      /// Indicates whether the value of the parameter has been set.
      /// </summary>
      /// <param name="parameterId">Parameter identifier.</param>
      /// <returns>True if has value assigned.</returns>
      /// <exception cref="Common.RomInteropException">
      /// Can throw exceptions depending on the current state of the API.
      /// </exception>
      public bool HasValue(string parameterId)
      {
        // HasValue lets a caller check first and avoid the exception GetValue raises for an unset
        // parameter.
        return DoCallRet<string, bool>(Wrapper.RomPointHasValue, parameterId);
      }

      /// <summary>
      /// Sets the value of the parameter. If the parameter already had a
      /// value assigned, it will be overwritten without error.
      /// </summary>
      /// <param name="parameterId">Parameter identifier.</param>
      /// <param name="value">Value to assign.</param>
      /// <exception cref="Common.RomInteropException">
      /// Can throw exceptions depending on the current state of the API.
      /// </exception>
      public void SetValue(string parameterId, double value)
      {
        // Setting an existing parameter overwrites it silently, so repeated calls keep only the
        // last value.
        DoCall(Wrapper.RomPointSetValue, parameterId, value);
      }

      /// <summary>
      /// Gets the value of the parameter, if has been set.
      /// </summary>
      /// <param name="parameterId">Parameter identifier.</param>
      /// <param name="value">Value to assign.</param>
      /// <returns>True if value has been set.</returns>
      public bool TryGetValue(string parameterId, ref double value)
      {
        // This calls the native function directly with no exception check, so failure shows only
        // as false and value is left as passed in.
        return Wrapper.RomPointTryGetValue(Ptr, parameterId, ref value);
      }
  }
}
