using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Core.Products
{
    /// <summary>
    /// Base class for products
    /// </summary>
    public abstract class Product : IProduct, IDisposable
    {
        /// <summary>
        /// Starts the product
        /// </summary>
        public abstract void Start();
        /// <summary>
        /// Stops the product
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// Protected constructor
        /// </summary>
        /// <param name="name">Name</param>
        protected Product(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Name of the product
        /// </summary>
        public string Name
        {
            get; private set;
        }

        /// <summary>
        /// Description of the product
        /// </summary>
        public string Description
        {
            get; protected set;
        }

        /// <summary>
        /// Should be set during construction
        /// </summary>
        public bool IsBatch
        {
            // Stays false unless a derived constructor sets it.
            get; protected set;
        }

        /// <summary>
        /// Current state of the application
        /// </summary>
        public ApplicationState State
        {
            get; protected set;
        }

        /// <summary>
        /// Disposes off all unmanaged resources
        /// </summary>
        public virtual void Dispose()
        {
            // Only a Running product is stopped, so derived Start and Stop must keep State
            // current. Overrides should call this base method to keep that behavior.
            if (State == ApplicationState.Started)
                Stop();
        }

        /// <summary>
        /// Returns a list of all settings that are known to product
        /// </summary>
        /// <returns></returns>
        public virtual List<Settings> GetSettings()
        {
            // Returns a new empty list on every call, so callers can modify it freely.
            return new List<Settings>();
        }
    }
}
