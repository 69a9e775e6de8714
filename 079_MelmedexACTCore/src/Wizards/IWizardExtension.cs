namespace Melmedex.ACT.Core.Wizards
{
    /// <summary>
    /// An extension as the steps of its wizards see it.
    /// </summary>
    public interface IWizardExtension
    {
    }
}
