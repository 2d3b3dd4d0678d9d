/*
 * Static helpers: Unix millisecond timestamps, destroying child objects, tolerant float
 * comparison, direction and yaw toward a target, a coin flip and Roman numerals.
 */
using System;
using System.Text;
using UnityEngine;

public static class GameUtils
{
  private const float DEFAULT_FLOAT_COMPARATION_THRESHOLD = 0.001f;

  private const string ROMAN_NUMERAL_ERROR = "Please use a positive integer greater than zero.";

  /// <summary>
  /// The Unix epoch in UTC; every conversion here measures from it.
  /// </summary>
  private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

  public static long CurrentTimeMillis()
  {
    return ToUnixTimestampMillis(DateTime.UtcNow);
  }

  public static long ToUnixTimestampMillis(DateTime dateTime)
  {
    // DateTime subtraction ignores Kind, so the value is taken as UTC as it stands; the cast
    // truncates fractional milliseconds toward zero.
    return (long)(dateTime - Jan1st1970).TotalMilliseconds;
  }

  public static DateTime ToDateTime(long timeMillis)
  {
    DateTime dateTime = Jan1st1970;
    dateTime = dateTime.AddMilliseconds(timeMillis);
    // The value is built in UTC and returned converted to local time.
    return dateTime.ToLocalTime();
  }

  /**
  <summary>
  Destroys all child GameObjects starting by first
  </summary>
  */
  public static void ClearChildren(GameObject gameObject)
  {
    ClearChildren(gameObject, 0);
  }

  /**
  <summary>
  Destroys all child GameObjects and ignores the first set amount as specified
  </summary>
  */
  public static void ClearChildren(GameObject gameObject, int childsToIgnore)
  {
    int count = 0;
    foreach (Transform child in gameObject.transform)
    {
      // Children are counted in transform order, so the first childsToIgnore survive; Destroy is
      // deferred to the end of the frame, so the child list does not change during the loop.
      if (count >= childsToIgnore)
      {
        UnityEngine.Object.Destroy(child.gameObject);
      }
      count++;
    }
  }

  public static bool Approximately(float a, float b)
  {
    return Approximately(a, b, DEFAULT_FLOAT_COMPARATION_THRESHOLD);
  }

  public static bool Approximately(float a, float b, float threshold)
  {
    // The bound is inclusive: a difference of exactly the threshold counts as equal, with 0.001 as
    // the default.
    return Mathf.Abs(a - b) <= threshold;
  }

  /**
  <summary>
  Returns the directions between source and target.
  </summary>
  */
  public static Vector3 DirectionToTarget(Vector3 source, Vector3 target)
  {
    return target - source;
  }

  /**
  <summary>
  Returns the yaw from origin to target.
  </summary>
  */
  public static float YawToTarget(Vector3 sourcePosition, Vector3 target)
  {
    // Atan2 of x over z gives the angle about the Y axis, measured from +Z toward +X, in degrees
    // from -180 to 180; e.g. a target straight along +X gives 90.
    return Mathf.Atan2(target.x - sourcePosition.x, target.z - sourcePosition.z) * Mathf.Rad2Deg;
  }

  public static bool RandomBool()
  {
    // The integer Range excludes its maximum, so this is 0 or 1, and 0 returns true.
    return UnityEngine.Random.Range(0, 2) != 0 ? false : true;
  }

  public static string ToRomanNumeral(int value)
  {
    string romanNumeral = null;
    // Values 1 to 5 come from this table; every other value goes to the full conversion.
    switch (value)
    {
      case 1:
        romanNumeral = "I";
        break;
      case 2:
        romanNumeral = "II";
        break;
      case 3:
        romanNumeral = "III";
        break;
      case 4:
        romanNumeral = "IV";
        break;
      case 5:
        romanNumeral = "V";
        break;

      default:
        romanNumeral = ToRomanNumeralFull(value);
        break;
    }

    return romanNumeral;
  }

  private static string ToRomanNumeralFull(int value)
  {
    // Zero passes this check and produces an empty string; only negative values throw.
    if (value < 0)
    {
      throw new ArgumentOutOfRangeException(ROMAN_NUMERAL_ERROR);
    }

    var output = new StringBuilder();
    var remainder = value;

    // Greedy subtraction from the largest value, with subtractive pairs such as CM and IX as their
    // own steps; e.g. 1994 becomes M, CM, XC, IV.
    while (remainder > 0)
    {
      if (remainder >= 1000)
      {
        output.Append("M");
        remainder -= 1000;
      }
      else if (remainder >= 900)
      {
        output.Append("CM");
        remainder -= 900;
      }
      else if (remainder >= 500)
      {
        output.Append("D");
        remainder -= 500;
      }
      else if (remainder >= 400)
      {
        output.Append("CD");
        remainder -= 400;
      }
      else if (remainder >= 100)
      {
        output.Append("C");
        remainder -= 100;
      }
      else if (remainder >= 90)
      {
        output.Append("XC");
        remainder -= 90;
      }
      else if (remainder >= 50)
      {
        output.Append("L");
        remainder -= 50;
      }
      else if (remainder >= 40)
      {
        output.Append("XL");
        remainder -= 40;
      }
      else if (remainder >= 10)
      {
        output.Append("X");
        remainder -= 10;
      }
      else if (remainder >= 9)
      {
        output.Append("IX");
        remainder -= 9;
      }
      else if (remainder >= 5)
      {
        output.Append("V");
        remainder -= 5;
      }
      else if (remainder >= 4)
      {
        output.Append("IV");
        remainder -= 4;
      }
      else if (remainder >= 1)
      {
        output.Append("I");
        remainder--;
      }
      else
      {
        throw new Exception("Unexpected error.");
      }
    }

    return output.ToString();
  }
}
