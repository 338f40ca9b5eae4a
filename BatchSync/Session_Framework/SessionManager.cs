/*
 * Wraps one QBFC connection to the local QuickBooks Desktop company: the constructor opens the
 * connection and session, then runs a host query to pick the request version. Every later request
 * set comes from getMsgSetRequest and goes through doRequest, which logs both request and response
 * to Logger. closeConnection ends the session before closing the connection.
 */
using System;
using QBFC16Lib;

namespace BatchSync.Session_Framework
{
    /// <summary>
    /// One QuickBooks connection and session. Request sets are made for the edition's country at the
    /// highest qbXML version the host supports, and go on after a failed request.
    /// </summary>
    public class SessionManager
    {
        QBSessionManager _sessionManager = new QBSessionManager();
        ENEdition _edition;
        /// <summary>
        /// Starts at 1.0 so the host query itself can be built; a host list of 2.0, 13.0 and 16.0
        /// leaves 16.0, and entries that do not parse are skipped.
        /// </summary>
        Version _version = new Version(1, 0);

        public bool IsConnectionOpen { get; private set; }

        public SessionManager(string appName, ENEdition edition)
        {
            _edition = edition;
            _sessionManager.OpenConnection2("", appName, ENConnectionType.ctLocalQBD);
            IsConnectionOpen = true;
            _sessionManager.BeginSession("", ENOpenMode.omDontCare);

            IMsgSetRequest request = getMsgSetRequest();
            request.AppendHostQueryRq();
            IBSTRList versions = ((IHostRet)doRequest(request).ResponseList.GetAt(0).Detail).SupportedQBXMLVersionList;
            for (int i = 0; i < versions.Count; i++)
            {
                Version version;
                if (Version.TryParse(versions.GetAt(i), out version) && version > _version)
                {
                    _version = version;
                }
            }
        }

        public IMsgSetRequest getMsgSetRequest()
        {
            // edUS -> "US"
            IMsgSetRequest request = _sessionManager.CreateMsgSetRequest(_edition.ToString().Substring(2), (short)_version.Major, (short)_version.Minor);
            request.Attributes.OnError = ENRqOnError.roeContinue;
            return request;
        }

        public IMsgSetResponse doRequest(IMsgSetRequest request)
        {
            Logger.Log(ENLogLevel.VERBOSE, request.ToXMLString());
            IMsgSetResponse response = _sessionManager.DoRequests(request);
            // Only the first response is checked; status 0 and 1 (no match) stay VERBOSE, anything
            // higher logs as ERROR.
            Logger.Log(response.ResponseList.GetAt(0).StatusCode > 1 ? ENLogLevel.ERROR : ENLogLevel.VERBOSE, response.ToXMLString());
            return response;
        }

        public void closeConnection()
        {
            _sessionManager.EndSession();
            _sessionManager.CloseConnection();
            IsConnectionOpen = false;
        }
    }
}
