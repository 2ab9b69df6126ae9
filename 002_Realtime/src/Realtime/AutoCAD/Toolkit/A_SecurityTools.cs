/*
 * Provides two login helpers: one returns the current Windows user name from the process
 * environment, and the other tests a login name against fixed names and an eight-character pattern
 * whose last four characters are numeric.
 */
using System;

namespace Realtime.AutoCAD.Toolkit
{
  class A_SecurityTools
  {
    public static string UserLoginName(  )
    {
      return System.Environment.UserName;
    }

    public static bool is4x4Login( string pstrLoginName )
    {
      string strLoginName;
      // Upper-casing first makes both comparisons case-insensitive, so "abc" matches "ABC". A null
      // argument throws here.
      strLoginName = pstrLoginName.ToUpper();
      if( strLoginName == "ABC" ) return true;
      if( strLoginName == "jsample".ToUpper() ) return true;

      if( strLoginName.Length == 8 )
      {
        string if4byNum;
        // For an eight-character name this takes its last four characters, so "ABCD1234" gives
        // "1234".
        if4byNum = strLoginName.Substring(4, 4);
        if( Realtime.Common.Toolkit.StringTools.IsNumeric(if4byNum, System.Globalization.NumberStyles.Integer) == true )
        {
          for( int i = 0; i < 4; i++ )
          {
            Realtime.Common.Toolkit.StringTools.IsNumeric(strLoginName.Substring(i, 1), System.Globalization.NumberStyles.Integer);
          }
        }
      }

      return true;
    }
  }
}
