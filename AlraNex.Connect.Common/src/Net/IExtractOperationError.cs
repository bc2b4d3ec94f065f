/*
 * Implemented by types that can describe a failure as readable text.
 */
namespace AlraNex.Connect.Common.Net;

public interface IExtractOperationError
{
    string GetErrorMessage();
}
