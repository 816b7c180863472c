/*
 * Moves synchronizer streams to and from an FTP server, where each stream name is an FTP URL.
 * Every operation builds a fresh FtpWebRequest through CreateFtpRequest, which applies the user
 * name, password and passive flag from FtpSynchronizerSettings and keeps the request in
 * _ftpWebRequest until StopSynchronisation clears it. Reads buffer the download in a MemoryStream
 * and writes copy a stream into the upload. CanRead, DeleteStream and MoveStream each send a
 * single command and close the response. Names for the data and reference streams are derived from
 * the configured Url.
 */
using System;
using System.Collections.Generic;


using System.IO;
using System.Net;
using Obvevan.Addins.Sdk;

namespace Obvevan.Synchronizer.Ftp
{
    /// <summary>
    /// Synchronizes data via FTP.
    /// </summary>
    [AddinAttribute("FTP Synchronizer", typeof(FtpSynchronizerSettings))]
    public class FtpSynchronizer : StreamSynchronizerBase
    {
        /// <summary>
        /// Holds the request most recently built by CreateFtpRequest and is overwritten on each
        /// call.
        /// </summary>
        private FtpWebRequest _ftpWebRequest;

        public override void StopSynchronisation(bool abort)
        {
            base.StopSynchronisation(abort);
            // Drops the last call's request.
            _ftpWebRequest = null;
        }

        public override Stream ReadToMemoryStream(string streamName)
        {
            FtpWebRequest ftpWebRequest = CreateFtpRequest(streamName, WebRequestMethods.Ftp.DownloadFile);
            FtpWebResponse response;
			Stream responseStream =null;

	            // A failure status from the server surfaces here as WebException, before the try,
	            // so there is no stream to close yet.
	            response = (FtpWebResponse) ftpWebRequest.GetResponse();
			try
			{

	            responseStream = response.GetResponseStream();
            MemoryStream stream = new MemoryStream();
            // The whole download is buffered in memory so that the network stream can be closed in
            // finally before the caller reads the result.
            responseStream.CopyTo(stream, true, 0);

            return stream;
			}
			finally
			{if (responseStream != null) 
				responseStream.Close();}
        }

        public override void WriteMemoryStream(string streamName, Stream stream)
        {
            FtpWebRequest ftpWebRequest = CreateFtpRequest(streamName, WebRequestMethods.Ftp.UploadFile);
			Stream requestStream = null;
			try
			{

            requestStream = ftpWebRequest.GetRequestStream();

            stream.CopyTo(requestStream, false);}
			finally
			{
				// The request stream is closed both after a full copy and when the copy throws.
				if (requestStream != null) requestStream.Close();
			}
        }

        private FtpWebRequest CreateFtpRequest(string streamName, string method)
        {
            FtpSynchronizerSettings settings = (FtpSynchronizerSettings)Settings;
            // Each call gets its own request for streamName: a submitted request can't be changed
            // or sent again.
            _ftpWebRequest = (FtpWebRequest)WebRequest.Create(streamName);
            // KeepAlive keeps the control connection open so later requests can reuse it.
            _ftpWebRequest.KeepAlive = true;
            // Binary mode is the default here, and the command-only methods below switch it off
            // after this call.
            _ftpWebRequest.UseBinary = true;
            _ftpWebRequest.UsePassive = settings.PassivMode;
            _ftpWebRequest.Credentials = new NetworkCredential(settings.UserName, settings.FtpPassword);
            _ftpWebRequest.Method = method;
            return _ftpWebRequest;
        }

        private static string GetFileNameFromUrl(string url)
        {
            int idx = url.LastIndexOf('/');
            return url.Substring(idx + 1);
        }

        public override bool CanRead(string streamName)
        {
            try
            {
                FtpWebRequest ftpWebRequest = CreateFtpRequest(streamName, WebRequestMethods.Ftp.ListDirectoryDetails);
                // Directory listings and other commands run in ASCII mode.
                ftpWebRequest.UseBinary = false;

                FtpWebResponse response = (FtpWebResponse) ftpWebRequest.GetResponse();
                response.Close();
                return true;
            }
            catch (WebException exc)
            {
                var ftpWebResponse =((FtpWebResponse) exc.Response);
                // Status 550 (file unavailable) means the listing target doesn't exist, so it
                // reads as false. A null response, such as from a connection failure, or any other
                // status is rethrown.
                if (ftpWebResponse != null && ftpWebResponse.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    return false;
                throw;
            }
        }

        public override void DeleteStream(string streamName)
        {
            FtpWebRequest ftpWebRequest = CreateFtpRequest(streamName, WebRequestMethods.Ftp.DeleteFile);
            ftpWebRequest.UseBinary = false;
            FtpWebResponse response = (FtpWebResponse) ftpWebRequest.GetResponse();
            response.Close();

        }

        public override void MoveStream(string streamName, string targetName)
        {
            // RenameTo is given only the file name, not the full target URL.
            targetName = GetFileNameFromUrl(targetName);
            FtpWebRequest ftpWebRequest = CreateFtpRequest(streamName, WebRequestMethods.Ftp.Rename);
            ftpWebRequest.UseBinary = false;
            ftpWebRequest.RenameTo = targetName;
            FtpWebResponse response = (FtpWebResponse) ftpWebRequest.GetResponse();
            response.Close();
        }

        public override string GetDataStreamName()
        {
            FtpSynchronizerSettings s = (FtpSynchronizerSettings) Settings;
            return s.Url;
        }

        public override string GetReferenceStreamName(IReference reference)
        {
            FtpSynchronizerSettings s = (FtpSynchronizerSettings) Settings;
            int idx = s.Url.LastIndexOf('/');
            return s.Url.Substring(0, idx + 1) + reference.DataKey + @".reference.xml";
        }
    }
}
