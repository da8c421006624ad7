/*
 * Edits one repository entry held by a ModelMgr: its display name and a storage file built from a
 * folder and a file name. The constructor copies the name and splits the storage path into path
 * and filename, and the setters change only these local copies. EndEdit validates them, rejects a
 * storage already used by another ModelMgr in the shared list, and only then writes name and
 * storage back to the manager. Move, open, close and delete commands act on the manager directly
 * and then refresh RepoMgr.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MellaRa.RallaLix.Model {

    public class Repository : BaseItem {
        private ModelMgr mgr;
        private List<ModelMgr> models;
        private String name;
        private String storage;
        private String filename;
        private String path;

        public Repository(List<ModelMgr> theModels, ModelMgr theMgr) {
            models = theModels;
            mgr = theMgr;
            name = mgr.Name;
            storage = mgr.Storage;
            // The storage field is read from mgr only here; EndEdit later updates mgr.Storage but
            // not this field.
            SetPathAndFilename();
        }

        public String Storage {
            get { return storage; }
        }

        public void MoveUpCmd() {
            // Unlike the tree items, the position lives on the manager and changes immediately, by
            // 3 per step.
            mgr.Position -= 3;
            RepoMgr.Instance.Refresh();
        }

        public void MoveDownCmd() {
            mgr.Position += 3;
            RepoMgr.Instance.Refresh();
        }

        public void DeleteCmd() {
            RepoMgr.Instance.DeleteRepo(mgr);
        }

        public void OpenCmd() {
            mgr.Open();
            RepoMgr.Instance.Refresh();
        }

        public void CloseCmd() {
            mgr.Close();
            RepoMgr.Instance.Refresh();
        }

        public void AddAboveCmd() {
            // Position minus one places the new repository just before this one.
            RepoMgr.Instance.AddRepo(mgr.Position - 1);
        }

        public void AddProjectCmd() {
            // A new project in this repository gets the fixed position 10000, and its id is passed
            // to the tree rebuild.
            ProjectDto dto = new ProjectDto(Guid.NewGuid().ToString(), "new Project", "", 10000, null, null, StateEnum.ToDo, 0, 0, 0, 0, 0, null, null, 0, 0);
            mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);
        }

        #region Editing

        public Boolean Changed {
            // Path and filename are compared through getStorageName, so an empty path or filename
            // compares as an empty storage name.
            get { return name != mgr.Name || getStorageName() != mgr.Storage; }
        }

        public String Filename {
            get { return filename; }
            set {
                // Once the repository has a storage location, the file name is fixed and
                // assignments are silently ignored.
                if (storage.Length > 0) return;
                if (value.Length == 0) throw new ArgumentException();
                // Rejecting '.' keeps any extension out of the name, since getStorageName appends
                // ".psg" itself.
                if (value.LastIndexOfAny(new char[] { '<', '>', ':', '/', '\\', '|', '?', '*', '.' }) != -1) throw new ArgumentException();

                filename = value;
                OnPropertyChanged("Filename");
            }
        }


        public String Path {
            get { return path; }
            set {
                if (storage.Length > 0) return;
                if (value.Length == 0) throw new ArgumentException();

                path = value;
                OnPropertyChanged("Path");
            }
        }

        public String Name {
            get { return name; }
            set {
                if (value.Length == 0) throw new ArgumentException();
                name = value;
                OnPropertyChanged("Name");
            }
        }

        public Boolean IsDirectoryValid() {
            try {
                // Any exception from building DirectoryInfo, such as a malformed path, is treated
                // as an invalid directory.
                DirectoryInfo dir = new DirectoryInfo(path);
                return dir.Exists;
            }
            catch (Exception) {
                return false;
            }
        }

        public void CancelEdit() {
            // reset all editable properties to their content values.
            name = mgr.Name;
            SetPathAndFilename();
            OnPropertyChanged("Name");
            OnPropertyChanged("Filename");
            OnPropertyChanged("Path");
        }

        /// <summary>
        /// EndEdit() finishes the editing transaction
        /// </summary>
        /// <returns>returns a boolean success value</returns>
        public Boolean EndEdit() {
            // Verify content
            if (path.Length == 0 || filename.Length == 0 || name.Length == 0) return false;
            // The folder must already exist; nothing here creates it.
            if (!IsDirectoryValid()) return false;

            String proposedStorage = getStorageName();

            // Check for clash
            foreach (ModelMgr m in models) {
                // The comparison ignores case, so "C:\Data\plan.psg" and "c:\data\PLAN.PSG" count
                // as the same file.
                if (m != mgr && (String.Compare(m.Storage, proposedStorage, true) == 0)) {
                    return false;
                }
            }

            // Change Content
            mgr.Name = name;
            mgr.Storage = proposedStorage;
            RepoMgr.Instance.Refresh();
            return true;
        }

        private void SetPathAndFilename() {
            try {
                // For storage "C:\data\plan.psg" this gives path "C:\data" and filename "plan"; if
                // either call throws, both fall back to empty strings.
                path = System.IO.Path.GetDirectoryName(storage);
                filename = System.IO.Path.GetFileNameWithoutExtension(storage);
            }
            catch (Exception) {
                path = "";
                filename = "";
            }
        }

        private String getStorageName() {

            // Path "C:\data" and filename "plan" give "C:\data\plan.psg"; an empty part yields ""
            // rather than a partial path.
            return (path == "" || filename == "") ? "" : path + "\\" + filename + ".psg";
        }
        #endregion
    }


}
