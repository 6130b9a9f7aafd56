// Stands in for the Google Play Games plug-in's saved-game client. A plain stand-in, not the cloud
// service: each saved game is one file "<filename>.sav" in PlayGamesPlatform.SavedGamesFolder.
// Every answer comes back at once, inside the call.
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Keeps each saved game as a file in the platform's saved-games folder, and ForName turns a
    /// name into that file's path. The open, commit and read calls each check sign-in first, then
    /// their input, and only then touch the file. Only metadata made by this class is accepted, so
    /// commit and read take what the open or select call handed back. The Play Games plug-in
    /// applies the data source and conflict strategy to cloud copies, but this stub ignores both
    /// and never reports a conflict.
    /// </summary>
    internal sealed class FileSavedGameClient : ISavedGameClient
    {
        const string Extension = ".sav";

        readonly PlayGamesPlatform platform;

        internal FileSavedGameClient(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        /// <summary>One saved game: its name and the file that holds its bytes.</summary>
        sealed class FileMetadata : ISavedGameMetadata
        {
            public string Filename { get; private set; }
            public string Path { get; private set; }

            public FileMetadata(string filename, string path)
            {
                Filename = filename;
                Path = path;
            }
        }

        static string Folder()
        {
            return PlayGamesPlatform.SavedGamesFolder;
        }

        static bool ValidName(string filename)
        {
            if (string.IsNullOrEmpty(filename) || filename == "." || filename == "..") return false;
            if (filename.IndexOf('/') >= 0 || filename.IndexOf('\\') >= 0) return false;
            return filename.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        static FileMetadata ForName(string filename)
        {
            return new FileMetadata(filename, Path.Combine(Folder(), filename + Extension));
        }

        /// <summary>
        /// No screen: when creating is allowed (saving) it picks a fresh slot; otherwise it picks the
        /// newest saved game, or answers UserClosedUI when there is none.
        /// </summary>
        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI,
            bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            if (!platform.SignedIn)
            {
                callback(SelectUIStatus.AuthenticationError, null);
                return;
            }
            // The plug-in shows the player a list governed by uiTitle, maxDisplayedSavedGames and
            // showDeleteSaveUI; this stub ignores all three and decides from showCreateSaveUI
            // alone.
            if (showCreateSaveUI)
            {
                callback(SelectUIStatus.SavedGameSelected, ForName(FreshName()));
                return;
            }
            FileMetadata newest = Newest();
            if (newest == null)
                callback(SelectUIStatus.UserClosedUI, null);
            else
                callback(SelectUIStatus.SavedGameSelected, newest);
        }

        static string FreshName()
        {
            string stamp = "save-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff");
            string name = stamp;
            for (int n = 2; File.Exists(Path.Combine(Folder(), name + Extension)); n++)
                name = stamp + "-" + n;
            return name;
        }

        static FileMetadata Newest()
        {
            if (!Directory.Exists(Folder())) return null;
            FileInfo best = null;
            foreach (FileInfo file in new DirectoryInfo(Folder()).GetFiles("*" + Extension))
            {
                if (best == null || file.LastWriteTimeUtc > best.LastWriteTimeUtc ||
                    (file.LastWriteTimeUtc == best.LastWriteTimeUtc && string.CompareOrdinal(file.Name, best.Name) > 0))
                    best = file;
            }
            if (best == null) return null;
            return ForName(Path.GetFileNameWithoutExtension(best.Name));
        }

        /// <summary>Opens the saved game of that name; one not written yet is created empty on commit.</summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!platform.SignedIn)
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            if (!ValidName(filename))
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            // Nothing is read or created here; the file appears only when CommitUpdate writes it.
            callback(SavedGameRequestStatus.Success, ForName(filename));
        }

        /// <summary>Writes the bytes to the saved game's file (the metadata update is not kept).</summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            FileMetadata file = metadata as FileMetadata;
            if (!platform.SignedIn)
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            if (file == null || updatedBinaryData == null)
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            try
            {
                Directory.CreateDirectory(Folder());
                File.WriteAllBytes(file.Path, updatedBinaryData);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Debug.LogWarning("Play Games: could not write saved game " + file.Filename + ": " + e.Message);
                callback(SavedGameRequestStatus.InternalError, null);
                return;
            }
            Debug.Log("Play Games: saved game " + file.Filename + " written (" + updatedBinaryData.Length + " bytes)");
            callback(SavedGameRequestStatus.Success, file);
        }

        /// <summary>Reads the saved game's file; a saved game never written reads as no bytes.</summary>
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            FileMetadata file = metadata as FileMetadata;
            if (!platform.SignedIn)
            {
                completedCallback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            if (file == null)
            {
                completedCallback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            byte[] data;
            try
            {
                data = File.Exists(file.Path) ? File.ReadAllBytes(file.Path) : new byte[0];
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Debug.LogWarning("Play Games: could not read saved game " + file.Filename + ": " + e.Message);
                completedCallback(SavedGameRequestStatus.InternalError, null);
                return;
            }
            Debug.Log("Play Games: saved game " + file.Filename + " read (" + data.Length + " bytes)");
            completedCallback(SavedGameRequestStatus.Success, data);
        }
    }
}
