using System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Backend product
    /// </summary>
    public interface IProduct : IDisposable
    {
        /// <summary>
        /// Product name
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Product description
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Is this product batch
        /// </summary>
        bool IsBatch { get; }
        /// <summary>
        /// Start the product
        /// </summary>
        void Start();
        /// <summary>
        /// Stops the product
        /// </summary>
        void Stop();
        /// <summary>
        /// Current product state
        /// </summary>
        ApplicationState State { get; }
    }

    /// <summary>
    /// Factory for backend products by name. IProduct extends IDisposable, so every product this
    /// creates must be disposed when no longer needed.
    /// </summary>
    public interface IProductsFactory
    {
        IProduct CreateProduct(string name);

        void Clear();
    }
}
