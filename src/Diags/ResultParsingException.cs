using System;

namespace FieldDiagnostic.Diags
{
    /// <summary>
    /// Thrown when an analysis line from the analyzer does not have the shape of a VDA or SAE result.
    /// </summary>
    public class ResultParsingException : Exception
    {
        public ResultParsingException(string message) : base(message)
        {
        }
    }
}
