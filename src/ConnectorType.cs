/// <summary>
/// A two-value choice that marks a connector as input or output.
/// </summary>
public enum ConnectorType
{
    Input,
    Output
}
