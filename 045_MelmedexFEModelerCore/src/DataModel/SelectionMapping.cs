namespace Melmedex.FEModeler.Core.DataModel
{
}
