namespace Melmedex.DesignXplorer.ParameterManager
{
    /// <summary>The Double portion of an attribute's value (as IStringTypeItf is its string portion). Not in the code base: written from the calls of 017.</summary>
    public interface IDoubleTypeItf
    {
        double DoubleValue { get; set; }
    }

    /// <summary>The Integer portion of an attribute's value. Not in the code base: written from the calls of 017.</summary>
    public interface IIntegerTypeItf
    {
        int IntegerValue { get; set; }
    }
}
