using System;

namespace FieldDiagnostic.Diags
{
    /// <summary>
    /// One analysis result line as the analyzer sent it, split into its fields when Raw is set.
    /// A VDA device sends 2 fields: the result code, then one more. An SAE device sends 7: R134a %,
    /// R1234yf %, two more, air %, the result code, then one more. Numbers are kept as sent.
    /// </summary>
    public struct Results
    {
        private String _raw;

        public String ResultCode { get; private set; }
        public String R134a { get; private set; }
        public String R1234yf { get; private set; }

        /// <summary>
        /// Throws ResultParsingException, leaving the fields as they were, when the line has neither
        /// shape.
        /// </summary>
        public String Raw
        {
            get { return _raw; }
            set
            {
                var fields = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                if(fields.Length == 2) // VDA
                {
                    ResultCode = fields[0];
                    R134a = "";
                    R1234yf = "";
                }
                else if(fields.Length == 7) // SAE
                {
                    R134a = fields[0];
                    R1234yf = fields[1];
                    ResultCode = fields[5];
                }
                else
                {
                    throw new ResultParsingException("Expected 2 or 7 fields, received "
                        + fields.Length.ToString() + " (\"" + value + "\")");
                }

                _raw = value;
            }
        }

        public void Clear()
        {
            _raw = "";
            ResultCode = "";
            R134a = "";
            R1234yf = "";
        }

        public override string ToString()
        {
            return Raw;
        }
    }
}
