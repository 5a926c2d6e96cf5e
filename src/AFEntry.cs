/*
 * FileHelpers record for one comma-separated row; the header line and blank lines are skipped.
 */
using FileHelpers;

[IgnoreFirst]
[IgnoreEmptyLines]
[DelimitedRecord(",")]
public class AFEntry
{
    public string trigType;
    public string category;
    public string note;
    public string animationName;
    public string fxNames;
    public string fxDelays;
    public string layer;
}
