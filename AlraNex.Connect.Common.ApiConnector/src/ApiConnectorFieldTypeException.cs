using System;

namespace AlraNex.Connect.Common.ApiConnector
{
	/// <summary>
	/// Custom exception that represents known field type errors
	/// </summary>
  public class ApiConnectorFieldTypeException : Exception
  {
    private string _fieldName;
		/// <summary>
		/// Name of the field for which wrong value was processed
		/// </summary>
    public string FieldName
    {
			get
			{
      	return _fieldName;
			}
			set
			{
      	_fieldName = value;
			}
    }

		/// <summary>
		/// Carries the field name separately so callers can report which field held the rejected
		/// value without parsing the message.
		/// </summary>
		public ApiConnectorFieldTypeException(string fieldName, string message):base(message)
    {
      FieldName = fieldName;
    }
  }
}
