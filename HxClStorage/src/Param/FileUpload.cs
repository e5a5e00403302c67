/*
 * Builds the request parameters for uploads and deletes. FileUploadBase and SessionIdentifier are
 * separate roots. Each offers IsValidForm to check required values and Form to produce ordered
 * key-value form pairs, and every override calls the base version first before adding its own
 * checks or pairs. UploadNoResume carries a whole stream for a single upload,
 * UploadSessionInitializationBase adds ETag metadata, and UploadSessionFile carries a guid with a
 * stream and tags. Callers should check IsValidForm before calling Form, because the session form
 * reads ETag without a null check.
 */
using PriveNex.Callbacks;
using PriveNex.FakeSystem;
using PriveNex;
using HxLibToken.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace HxClStorage.Param
{
    public abstract class FileUploadBase
    {
        /// <summary>
        /// Every shorter constructor chains to the three-argument one and passes null for whatever
        /// it omits, so FolderHash is null unless it is given.
        /// </summary>
        public FileUploadBase(string sName)
            : this(sName, null, null)
        { }

        public FileUploadBase(string sName, IPostGetFileCallback oPostCallback)
            : this(sName, null, oPostCallback)
        { }

        public FileUploadBase(string sName, string sFolderHash)
            : this(sName, sFolderHash, null)
        { }

        public FileUploadBase(string sName, string sFolderHash, IPostGetFileCallback oPostCallback)
        {
            Name = sName;
            FolderHash = sFolderHash;
            UploadCallback = oPostCallback;
        }

        public virtual bool IsValidForm()
        {
            // The null-or-empty test runs first, so Trim is never called on null. The trimmed test
            // then rejects whitespace-only names such as "   ".
            return !string.IsNullOrEmpty(Name)
                   && !string.IsNullOrEmpty(Name.Trim());
        }

        public string Name { get; protected set; }
        public string FolderHash { get; protected set; }
        public DateTime? LastModifyUTC { get; set; }
        public bool Overwrite { get; set; }
        public Mime365Type? Mime365Type { get; set; }
        public IPostGetFileCallback UploadCallback { get; set; }
        public FileUploadAdditionalMetadata AdditionalMetadata { get; set; }

        public virtual IList<KeyValuePair<string, string>> Form()
        {
            // target is always the first pair, even when FolderHash is null; in that case its
            // value is null.
            List<KeyValuePair<string, string>> oReturnList = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string,string>("target", FolderHash)
            };
            // Added on every call, as "1" when Overwrite is true and "0" otherwise.
            oReturnList.Add(new KeyValuePair<string, string>("overwrite", Overwrite ? "1" : "0"));
            if (Mime365Type != null)
            {
                // Sent as the enum's underlying integer, not as its name.
                oReturnList.Add(new KeyValuePair<string, string>("mime365type", ((int)Mime365Type.Value).ToString()));
            }
            if (LastModifyUTC != null)
            {
                // Counts whole seconds since LibCoreConstants.UNIX_ZERO_TIME. The cast to long
                // drops the fraction, so 100.9 seconds becomes "100".
                oReturnList.Add(new KeyValuePair<string, string>("mtime[]", ((long)(LastModifyUTC.Value - LibCoreConstants.UNIX_ZERO_TIME).TotalSeconds).ToString()));
            }
            if (AdditionalMetadata != null)
            {
                // Runs last, so the metadata object appends its own pairs to the same list after
                // the fixed ones.
                AdditionalMetadata.AppendParameters(oReturnList);
            }
            return oReturnList;
        }
    }

    public class UploadNoResume : FileUploadBase
    {
        public UploadNoResume(string sName, Stream oContent)
            : this(sName, oContent, null, null)
        { }

        /// <summary>
        /// Uses the base constructor that takes no folder hash, so FolderHash stays null.
        /// </summary>
        public UploadNoResume(string sName, Stream oContent, IPostGetFileCallback oPostCallback, CancellationTokenSource oCancellationToken)
            : base(sName, oPostCallback)
        {
            Content = oContent;
            CancellationToken = oCancellationToken;
        }

        public UploadNoResume(string sName, string sFolderHash, Stream oContent)
            : this(sName, sFolderHash, oContent, null, null)
        { }

        public UploadNoResume(string sName, string sFolderHash, Stream oContent, IPostGetFileCallback oPostCallback, CancellationTokenSource oCancellationToken)
            : base(sName, sFolderHash, oPostCallback)
        {
            Content = oContent;
            CancellationToken = oCancellationToken;
        }

        public override bool IsValidForm()
        {
            // Also requires a content stream; the stream's position and length are not checked.
            return base.IsValidForm()
                   && Content != null;
        }

        public Stream Content { get; private set; }
        public CancellationTokenSource CancellationToken { get; private set; }
    }

    public class UploadSessionInitializationBase : FileUploadBase
    {
        public UploadSessionInitializationBase(string sName, HxETagComputation oEtags)
            : this(sName, null, oEtags)
        { }

        public UploadSessionInitializationBase(string sName, string sFolderHash, HxETagComputation oEtags)
            : base(sName, sFolderHash, null)
        {
            ETag = oEtags;
        }

        public override bool IsValidForm()
        {
            // Besides a valid name, this needs an ETag with a GlobalETag and a TotalSize above
            // zero, so a zero-byte file fails the check.
            return base.IsValidForm()
                   && ETag != null
                   && ETag.GlobalETag != null
                   && ETag.TotalSize > 0
                   && ETag.LastWriteTimeUtc != null;
        }

        public HxETagComputation ETag { get; private set; }

        public override IList<KeyValuePair<string, string>> Form()
        {
            IList<KeyValuePair<string, string>> oParams = base.Form();

            // Splits the name in two: for "report.final.pdf", name gets "report.final" and
            // extension gets ".pdf" with the dot. A name with no dot sends an empty extension.
            oParams.Add(new KeyValuePair<string, string>("name", Path.GetFileNameWithoutExtension(Name)));
            oParams.Add(new KeyValuePair<string, string>("extension", Path.GetExtension(Name)));
            oParams.Add(new KeyValuePair<string, string>("globaletag", ETag.GlobalETag));
            // Sends the total size under the key "dimension" as a plain decimal string.
            oParams.Add(new KeyValuePair<string, string>("dimension", ETag.TotalSize.ToString()));
            // The escaped colons and the T are literal, so the value has millisecond precision and
            // no time zone suffix.
            oParams.Add(new KeyValuePair<string, string>("FileLastChangeDatetimeUTC", ETag.LastWriteTimeUtc.ToString("yyyy-MM-ddTHH\\:mm\\:ss.fff")));
            // The per-part ETags are sent as a single JSON-serialized string value.
            oParams.Add(new KeyValuePair<string, string>("subetag", JsonConvert.SerializeObject(ETag.SpecificEtags)));
            return oParams;
        }
    }

    /// <summary>
    /// Does not derive from FileUploadBase; it identifies a session only by its guid string.
    /// </summary>
    public class SessionIdentifier
    {
        public SessionIdentifier(string sGuid)
        {
            Guid = sGuid;
        }

        public virtual bool IsValidForm()
        {
            // Passes any non-empty guid; unlike the name check in FileUploadBase, whitespace is
            // not trimmed here.
            return !string.IsNullOrEmpty(Guid);
        }

        public string Guid { get; private set; }

        public virtual IList<KeyValuePair<string, string>> Form()
        {
            List<KeyValuePair<string, string>> oReturnList = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string,string>("guid", Guid)
            };
            return oReturnList;
        }
    }

    /// <summary>
    /// Inherits Form unchanged, so its form holds only the guid. The stream, tags and MissingChunks
    /// are carried as properties for the caller.
    /// </summary>
    public class UploadSessionFile : SessionIdentifier
    {
        public UploadSessionFile(string sGuid, HxETagComputation oFileTags, Stream oContent)
            : this(sGuid, oFileTags, oContent, null, null)
        { }

        public UploadSessionFile(string sGuid, HxETagComputation oFileTags, Stream oContent, IPostGetFileCallback oPostCallback, CancellationTokenSource oCancellationToken)
            : base(sGuid)
        {
            FileTags = oFileTags;
            Content = oContent;
            UploadCallback = oPostCallback;
            CancellationToken = oCancellationToken;
        }

        public override bool IsValidForm()
        {
            // Checks the guid and FileTags, but not Content.
            return base.IsValidForm()
                   && FileTags != null;
        }

        public HxETagComputation FileTags { get; private set; }
        public Stream Content { get; private set; }
        /// <summary>
        /// No constructor sets this, so it stays null until it is assigned.
        /// </summary>
        public IList<int> MissingChunks { get; set; }
        public IPostGetFileCallback UploadCallback { get; set; }
        internal CancellationTokenSource CancellationToken { get; set; }
    }

    public class FileDelete
    {
        public FileDelete(string sFileHash)
        {
            Hash = sFileHash;
        }

        public string Hash { get; private set; }
    }
}
