/*
 * Groups four integer status codes: an error and an info code for the header and for the request.
 */
namespace DirectOutputCSharpWrapper
{
    public struct SRequestStatus
    {
        public int headerError;
        public int headerInfo;
        public int requestError;
        public int requestInfo;
    }
}
