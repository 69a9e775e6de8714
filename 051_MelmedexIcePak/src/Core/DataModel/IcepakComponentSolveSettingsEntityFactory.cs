namespace Melmedex.IcePak.Core.DataModel
{
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Core.DataModel.DataObjects;

    /// <summary>
    ///     Factory to create the IcePak-specific component solve settings entities/ data objects.
    /// </summary>
    public class IcepakComponentSolveSettingsEntityFactory : ComponentSolveSettingsEntityFactory
    {
        /// <summary>
        ///     Create.
        /// </summary>
        /// <param name="entityName">Name of entity.</param>
        /// <param name="container">Data object container.</param>
        /// <returns>Entity object.</returns>
        public override ComponentSolveSettingsForAddinEntity Create(string entityName, DataObjectContainer container)
        {
            // Returns the generic ComponentSolveSettingsForAddinEntity, so IcePak cells get the
            // standard solve settings with no extra fields.
            return new ComponentSolveSettingsForAddinEntity(entityName, container);
        }
    }
}
