using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace Automation.SilverlightPlugin
{
    /// <summary>
    /// Construct result XML.
    /// </summary>
    class AASLResult
    {
        /// <summary>
        /// Result Error XML
        /// </summary>
        private const string _resultNodeStart = "<AAOABResult Result='{0}' Error='{1}'>";

        /// <summary>
        /// Result Error XML
        /// </summary>
        private const string _resultNodeEnd = "</AAOABResult>";

        /// <summary>
        /// Values start XML
        /// </summary>                                             
        private const string _valuesStart = "<Vals>";


        /// <summary>
        /// Values end XML
        /// </summary>
        private const string _valuesEnd = "</Vals>";


        /// <summary>
        /// Value Node XML.
        /// </summary>
        private const string _value = "<Val>{0}</Val>";



        /// <summary>
        /// Row xml start
        /// </summary>
        private const string _rowStart = "<Row>";

        /// <summary>
        /// Row xml end
        /// </summary>
        private const string _rowEnd = "</Row>";

        /// <summary>
        /// Column xml.
        /// </summary>
        private const string _Column = "<Col{0}>{1}</Col{0}>";

        /// <summary>
        /// Table start
        /// </summary>
        private const string _tableStart = "<Table>";

        /// <summary>
        /// Table end
        /// </summary>
        private const string _tableEnd = "</Table>";


        /// <summary>
        /// Execution results.
        /// </summary>
        private bool _result { get; set; }

        /// <summary>
        /// Error code if any error occurs.
        /// </summary>
        private AAOABErrorCode _error { get; set; }

        /// <summary>
        /// Column values.
        /// </summary>
        private List<string> _values { get; set; }

        /// <summary>
        /// Table values.
        /// </summary>
        private string[,] _table { get; set; }

        private AASLObject _slObject { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="result">Execution results.</param>
        public AASLResult(bool result)
        {
            _result = result;
            _error = AAOABErrorCode.None;
            _values = null;
        }


        /// <summary>
        /// Constructor
        /// </summary>   
        /// <param name="result">Execution results.</param>
        /// <param name="errCode">Error code if any error.</param>
        public AASLResult(bool result, AAOABErrorCode errCode)
            : this(result)
        {
            _error = errCode;
        }

        /// <summary>
        /// Constructor
        /// </summary>            
        /// <param name="result">Execution results.</param>
        /// <param name="errCode">Error code if any error.</param>
        /// <param name="values">Column obtained in execution.</param>
        public AASLResult(bool result, AAOABErrorCode errCode, List<string> values)
            : this(result, errCode)
        {
            SetValues(values);

        }

        /// <summary>
        /// Constructor
        /// </summary>            
        /// <param name="result">Execution results.</param>
        /// <param name="errCode">Error code if any error.</param>
        /// <param name="value">Column value obtained in execution.</param>
        public AASLResult(bool result, AAOABErrorCode errCode, string value)
            : this(result, errCode)
        {
            AddValue(value);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="result">Execution results.</param>
        /// <param name="value">Column value obtained in execution.</param>
        public AASLResult(bool result, string value)
            : this(result, AAOABErrorCode.None, value)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>       
        /// <param name="result">Execution results.</param>
        /// <param name="errCode">Error code if any error.</param>
        /// <param name="table">Two dimensional table.</param>
        public AASLResult(bool result, AAOABErrorCode errCode, string[,] table)
            : this(result, errCode)
        {
        }

        /// <summary>
        /// Add a new column value to the existing column values.
        /// </summary>
        /// <param name="value">Column value.</param>
        public void AddValue(string value)
        {
            // The list is created lazily, so values can be added after a constructor that left it
            // null.
            if (_values == null)
                _values = new List<string>();
            _values.Add(value);
        }

        /// <summary>
        ///  Set a new column values.
        /// </summary>
        /// <param name="values">Column values.</param>
        public void SetValues(List<string> values)
        {
            // The list is stored by reference and not copied. A null argument leaves _values null,
            // so ConvertToXML then leaves out <Vals>.
            if (_values == null)
                _values = new List<string>();
            _values = values;
        }
        /// <summary>
        /// Set new execution status.
        /// </summary>
        /// <param name="result">Execution results.</param>
        public void SetStatus(bool result)
        {
            _result = result;
        }

        /// <summary>
        /// Set new Two dimensional table.
        /// </summary>
        /// <param name="table">Table values.</param>
        public void SetTableValue(string[,] table)
        {
            // The table is stored by reference. A null argument leaves _table null, and
            // ConvertToXML then writes an empty <Table></Table>.
            if (_table == null)
                _table = new string[5, 5];
            _table = table;
        }

        /// <summary>
        /// Set AASL Object.
        /// </summary>
        /// <param name="slObject">AASL Object</param>
        public void SetAASLObject(AASLObject slObject)
        {
            _slObject = slObject;
        }

        /// <summary>
        /// Set error code.
        /// </summary>
        /// <param name="errCode">ErrorCode.</param>
        private void SetErrorCode(AAOABErrorCode errCode)
        {
            _error = errCode;
        }

        /// <summary>
        /// Convert the input to XML string.
        /// </summary>
        /// <returns>String XML.</returns>
        public string ConvertToXML()
        {
            StringBuilder xml = new StringBuilder();
            try
            {
                // Result and Error go in as their ToString forms, for example Result='True'
                // Error='None'.
                xml.AppendFormat(_resultNodeStart, _result, _error);
                // <Vals> is written only when values exist. <Table> is always written, even when
                // it is empty, so readers can rely on it being present.
                if (_values != null)
                {
                    xml.Append(_valuesStart);
                    foreach (string str in _values)
                        xml.AppendFormat(_value, new AASLCommon().ConvertToString(str));
                    xml.Append(_valuesEnd);
                }
                xml.Append(_tableStart);
                if (_table != null)
                {
                    for (int row = 0; row <= _table.GetUpperBound(0); row++)
                    {
                        xml.Append(_rowStart);
                        for (int col = 0; col <= _table.GetUpperBound(1); col++)
                        {
                            // Column tags carry their 0-based index. Example: a 1×2 table gives
                            // <Row><Col0>a</Col0><Col1>b</Col1></Row>.
                            xml.AppendFormat(_Column, col, new AASLCommon().ConvertToString(_table[row, col]));
                        }
                        xml.Append(_rowEnd);
                    }
                }
                xml.Append(_tableEnd);
                // The object's own XML goes after the table and inside the result element.
                if (_slObject != null)
                    xml.Append(_slObject.GetXMLObject());
                xml.Append(_resultNodeEnd);
                return xml.ToString();
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLResult", "ConvertToXML", ex.Message);
                // On failure this returns a failed result with the error code and nothing else.
                // Callers still receive a single AAOABResult element.
                return string.Format("<AAOABResult Result='{0}' Error='{1}'></AAOABResult>", false, _error);
            }
        }
    }
}
