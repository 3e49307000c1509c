using System;

namespace MVShared.Model
{
  /// <summary>
  /// Represents an error information object
  /// </summary>
  [Serializable]
  public class ErrorInformation<T>
  {
    /// <summary>
    /// Public fields are serialized as they are, so renaming them changes the serialized form.
    /// </summary>
    public DateTime timeStamp;
    public T errorCode;
    public string errorMessage;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="tStamp">timestamp</param>
    /// <param name="eCode">error code</param>
    /// <param name="errMessage">string</param>
    public ErrorInformation(DateTime tStamp, T eCode, string errMessage)
    {
      timeStamp = tStamp;
      errorCode = eCode;
      errorMessage = errMessage;
    }

    /// <summary>
    /// constructor, creates all info - automatically creates timestamp from current time
    /// </summary>
    public ErrorInformation(T eCode, string errMessage)
    { 
      // Uses local time, not UTC.
      timeStamp = DateTime.Now;
      errorCode = eCode;
      errorMessage = errMessage;
    }

    /// <summary>
    /// overrides method to return current state
    /// </summary>
    /// <returns>string representation of the error information</returns>
    public override string ToString()
    {
        // Only the code and the timestamp are printed; errorMessage is left out.
        return string.Format("Error: {0}, saved: {1}", errorCode, timeStamp);
    }
  }
}
