namespace Melmedex.ACT.SGRenderer
{
}
