using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveManager<T>
{
  string savePath;

  public SaveManager(string savePath)
  {
    this.savePath = savePath;
  }

  public bool TryLoad(out T save)
  {
    bool success = false;

    FileStream saveFile = null;
    try
    {
      saveFile = File.Open(savePath, FileMode.Open);
      var formatter = new BinaryFormatter();
      save = (T)formatter.Deserialize(saveFile);
      success = true;
    }
    catch (FileNotFoundException)
    {
      save = default(T);
    }
    catch (Exception e)
    {
      save = default(T);
      UnityEngine.Debug.LogError(e);
    }
    finally
    {
      if (saveFile != null)
      {
        saveFile.Close();
      }
    }

    return success;
  }

  public void Save(T save)
  {
    FileStream saveFile = File.Create(savePath);
    var formatter = new BinaryFormatter();
    formatter.Serialize(saveFile, save);
    saveFile.Close();
  }

  public bool TryDelete()
  {
    bool success = false;
    try
    {
      if (File.Exists(savePath))
      {
        File.Delete(savePath);
        success = true;
      }
    }
    catch (Exception)
    {
    }
    return success;
  }
}
