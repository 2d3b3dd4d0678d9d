/*
 * Persists one object of type T in a single file with BinaryFormatter. Save overwrites the file,
 * TryLoad reads it back through a binder that limits which types may be built, and TryDelete
 * removes it. Loading and deleting report failure through a bool, while Save lets IO and
 * serialization errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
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
      formatter.Binder = new SaveTypesBinder();
      // A type the binder rejects raises an exception that the general catch below logs, with save
      // set to default.
      save = (T)formatter.Deserialize(saveFile);
      success = true;
    }
    catch (FileNotFoundException)
    {
      // A missing file returns false without logging.
      save = default(T);
    }
    catch (Exception e)
    {
      save = default(T);
      UnityEngine.Debug.LogError(e);
    }
    finally
    {
      // File.Open can throw before assignment, so the stream is closed only if it was opened.
      if (saveFile != null)
      {
        saveFile.Close();
      }
    }

    return success;
  }

  public void Save(T save)
  {
    // File.Create truncates any existing file before serialization begins.
    FileStream saveFile = File.Create(savePath);
    try
    {
      var formatter = new BinaryFormatter();
      formatter.Serialize(saveFile, save);
    }
    finally
    {
      saveFile.Close();
    }
  }

  public bool TryDelete()
  {
    bool success = false;
    try
    {
      // Returns false when there was no file or when deleting threw; the exception is discarded.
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

  /// <summary>
  /// A save file may only name the game's own types, and the plain values and collections that they
  /// hold, so a file replaced on disk cannot make other types be built.
  /// </summary>
  class SaveTypesBinder : SerializationBinder
  {
    /// <summary>
    /// Allowed open generic definitions; the last one is the default int equality comparer's type,
    /// so a serialized Dictionary's comparer can bind.
    /// </summary>
    static readonly Type[] collections = { typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), EqualityComparer<int>.Default.GetType().GetGenericTypeDefinition() };

    public override Type BindToType(string assemblyName, string typeName)
    {
      Type type = Type.GetType(typeName + ", " + assemblyName);
      if (type == null || !IsSaveType(type))
      {
        throw new SerializationException("A save file may not hold " + typeName);
      }
      return type;
    }

    /// <summary>
    /// Arrays are judged by their element type. Generics need a listed definition and allowed
    /// arguments, e.g. List&lt;Dictionary&lt;string,int&gt;&gt; passes but Nullable&lt;int&gt; does
    /// not. Any type from T's assembly passes.
    /// </summary>
    static bool IsSaveType(Type type)
    {
      if (type.IsArray)
      {
        return IsSaveType(type.GetElementType());
      }
      if (type.IsGenericType)
      {
        return collections.Contains(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsSaveType);
      }
      return type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type.Assembly == typeof(T).Assembly;
    }
  }
}
