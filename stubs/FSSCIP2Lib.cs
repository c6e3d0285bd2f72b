// Stand-in for the COM interfaces of the upload component (FSSCIP2Lib) that
// AxFSSCIP2Lib/src/Axscip2.cs wraps: only the members Axscip2 calls.
namespace FSSCIP2Lib
{
    public interface Iscip2
    {
        int UploadingProgress { get; }
        string Response { get; }
        int YouTubeUploadingProgress { get; }
        string YouTubeReponse { get; }
        int ExecStatus { get; set; }
        void GetFolder(string bstrUrl, string bstrAccount, string bstrPassword, string bstrExParam);
        void PutFile(string bstrUrl, string bstrAccount, string bstrPassword, int folderID, int docID, string bstrPath);
        void getVersion(string bstrUrl);
        void CancelPutFile();
        void GetVersion2(string bstrUrl, string bstrAccount, string bstrPassword, int folderID, int docID, string bstrVer, string bstrExParam);
        void Post(string bstrUrl, string bstrParam);
        void LoginYouTube(string bstrAccount, string bstrPassword);
        string GetYouTubeCategoryList();
        void PutYouTubeFile(string bstrCategory, string bstrTitle, string bstrKeywords, string bstrDescription, string bstrPath, int nPrivate);
    }

    public interface _Iscip2Events
    {
        void OnPutFileFinished();
        void OnGetFolderFinished();
        void OnGetVersionFinished();
        void OnPostFinished();
    }
}
