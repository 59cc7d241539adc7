using System;

namespace App.Data {
  /// <summary>
  /// One storage entry: a file, or a folder when the flag says so.
  /// </summary>
  public class StorageItem {
    private readonly bool isFolder;

    internal StorageItem(string id, string name, bool isFolder, string path, long size, DateTime? modifiedDate, EntryOwner owner) {
      Id = id;
      Name = name;
      this.isFolder = isFolder;
      Path = path;
      Size = size;
      ModifiedDate = modifiedDate;
      Owner = owner;
    }

    public string Id { get; private set; }
    public string Name { get; private set; }
    public string Path { get; private set; }
    public long Size { get; private set; }
    public DateTime? ModifiedDate { get; private set; }
    public EntryOwner Owner { get; private set; }

    /// <summary>
    /// The folder flag the entry was made with.
    /// </summary>
    public virtual bool IsFolder {
      get { return isFolder; }
    }
  }

  /// <summary>
  /// The owner a storage entry belongs to.
  /// </summary>
  public class EntryOwner {
  }
}
