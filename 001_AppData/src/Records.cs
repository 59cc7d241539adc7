/*
 * Declares a list type for storage items and a folder item type whose IsFolder property returns
 * true.
 */
using System;
using System.Collections.Generic;

namespace App.Data {
  public class StorageItemList : List<StorageItem> {
  }

  public class StorageFolder : StorageItem {
    /// <summary>
    /// Internal, so folders can only be created from within this assembly.
    /// </summary>
    internal StorageFolder(string id, string name, string path, long size, DateTime? modifiedDate, EntryOwner owner)
      : base(id, name, false, path, size, modifiedDate, owner) {
    }

    public override bool IsFolder {
      get { return true; }
    }
  }
}
