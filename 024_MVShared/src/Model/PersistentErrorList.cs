using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace MVShared.Model
{
    /// <summary>
    /// Bounded error list that is mirrored to a file. An existing file is loaded at construction,
    /// and every Add rewrites the whole file.
    /// </summary>
    public class PersistentErrorList<T> : INotifyPropertyChanged
    {
        private volatile uint _max_size;
        private string _filename;
        private FileInfo _fileInfo;

        private object _listLock = new object();
        /// <summary>
        /// Creates PathName first if it is missing. An IOException from creating it is ignored, and
        /// construction goes on.
        /// </summary>
        public PersistentErrorList(uint max_size, string filename, string PathName)
        {
            DirectoryInfo dInfo = new DirectoryInfo(PathName);
            try{
                if (!dInfo.Exists) {
                    dInfo.Create();
                }
            }catch (IOException) { }
            
            // A null or empty filename throws before any file access. max_size is not checked, so
            // zero is passed on to the list unchanged.
            if (filename == null || String.Empty == filename)
            {
                throw new ArgumentException();
            }
            _max_size = max_size;
            _filename = filename;
            _serializer = new BinaryFormatter();
            

            try
            {
                _fileInfo = new FileInfo(filename);
                
                // When the file exists, its contents become the list. max_size is not applied to a
                // loaded list.
                if (_fileInfo.Exists)
                {
                    using (FileStream fstream = _fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read)) // jetzt proebieren wir mal max_error_list geladen zu kriegen, wenn datei existiert
                    {
                        lock (_listLock)
                        {
                            _list = (FixedSizeLinkedList<ErrorInformation<T>>) _serializer.Deserialize(fstream);
                        }
                        fstream.Close();
                    }
                }
                else
                {
                    lock (_listLock)
                    {
                        _list = new FixedSizeLinkedList<ErrorInformation<T>>(max_size);
                    }
                }
            }
            catch (Exception e2)
            {
                // A failed load still leaves an empty list of max_size, and it is set before the
                // handler runs.
                if (_list == null)
                {
                    _list = new FixedSizeLinkedList<ErrorInformation<T>>(max_size);
                }

                // Exception types the handler does not list propagate out of the constructor.
                generalized_exceptionhandler(e2);
            }
        }

        /// <summary>
        /// Same as the other constructor, but it never creates a directory.
        /// </summary>
        public PersistentErrorList(uint max_size, string filename)
        {
            if (filename == null || String.Empty == filename)
            {
                throw new ArgumentException();
            }
            _max_size = max_size;
            _filename = filename;
            _serializer = new BinaryFormatter();


            try
            {
                _fileInfo = new FileInfo(filename);

                if (_fileInfo.Exists)
                {
                    using (FileStream fstream = _fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read)) // jetzt proebieren wir mal max_error_list geladen zu kriegen, wenn datei existiert
                    {
                        lock (_listLock)
                        {
                            _list = (FixedSizeLinkedList<ErrorInformation<T>>)_serializer.Deserialize(fstream);
                        }
                        fstream.Close();
                    }
                }
                else
                {
                    lock (_listLock)
                    {
                        _list = new FixedSizeLinkedList<ErrorInformation<T>>(max_size);
                    }
                }
            }
            catch (Exception e2)
            {
                if (_list == null)
                {
                    _list = new FixedSizeLinkedList<ErrorInformation<T>>(max_size);
                }

                generalized_exceptionhandler(e2);
            }
        }

        FixedSizeLinkedList<ErrorInformation<T>> _list;
        IFormatter _serializer;

        /// <summary>
        /// The list is changed first, then written, then listeners are told. A failed write does
        /// not undo the Add.
        /// </summary>
        public void Add(ErrorInformation<T> elem)
        {
            _list.Add(elem);
            SerializeToDisk();

            if (PropertyChanged != null)
                PropertyChanged(this,new PropertyChangedEventArgs("List"));
        }

        /// <summary>
        /// Each read calls Clone on the stored list. Listeners get PropertyChanged with "List"
        /// after every Add.
        /// </summary>
        public LinkedList<ErrorInformation<T>> List
        {
            get { return _list.Clone(); }
        }
        

        /// <summary>
        /// Holds _listLock for the whole write. Serialize errors go through the handler, but an
        /// exception from Open reaches the caller of Add.
        /// </summary>
        private void SerializeToDisk()
        {
            lock (_listLock)
            {
                using (FileStream fstream = _fileInfo.Open(FileMode.OpenOrCreate,FileAccess.Write,FileShare.Read))
                {
                    try
                    {
                        _serializer.Serialize(fstream, _list);
                    }
                    catch (Exception e)
                    {
                        generalized_exceptionhandler(e);
                    }
                    finally
                    {
                        fstream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Rethrows e only to sort it by type. The listed types are swallowed, and any other type
        /// escapes to the caller.
        /// </summary>
        private void generalized_exceptionhandler(Exception e)
        {
            try{
                throw e;
            }catch(InvalidCastException){
                // Not all types can be cast to a certain type. 
            }catch(ArgumentException){
                // The filePath is empty, contains only white spaces, or contains one or more invalid characters.
            }catch(System.Security.SecurityException){
                // The caller does not have the required permissions.
            }catch(UnauthorizedAccessException){
                // The file cannot be accessed because write access is denied by OS
            }catch(PathTooLongException){
                // The specified path, file name, or both exceed the system-defined maximum length. 
                // For example, for a file on an NTFS-formatted disk, the path must be less 
                // than 248 characters and the file name cannot contain more than 260 characters.
            }catch (DirectoryNotFoundException) {
                // The specified path is invalid (for example, it is on an unmapped drive).
            }catch(IOException){
                // An I/O error occurred while opening the file.
            }catch (SerializationException) {
                // There was an error while trying to Deserialize the object
            }catch (InvalidOperationException) {
                // The LinkedList changed during the enumeration.
            }catch (NotSupportedException) {
                // Cannot write to the storage medium.
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
    }

}
