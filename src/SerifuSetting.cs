/*
 * Defines a dialogue asset made of named Data entries. Each entry holds an ordered Parameter
 * array, and each Parameter pairs a character expression and screen position with an event string
 * and body text.
 */
using System;
using UnityEngine;

/// <summary>
/// セリフの構成
/// </summary>
public class SerifuSetting : ScriptableObject
{
  public enum Position{
    Left = 0,		//左
    Right = 1,		//右
    Center = 2,		//真ん中
  }
	
  // キャラクター
  public enum Character{
    End =              	    0,		// 終了
    Event =                 1,           // イベント処理
    System =		    2,		// システム処理
    woman_non =             3,  
    woman_censure =         4,  
    woman_serious =         5,  
    woman_silence =         6,  
    woman_smile =           7,  
    woman_surprise =        8,  
    woman_think =           9,
    villian_non =   	   10,  
    villian_censure =      11,  
    villian_serious =      12,  
    villian_silence =      13,  
    villian_smile =        14,  
    villian_surprise =     15, 
    maid_non =             16,  
    maid_smile =           17,  
    maid_star =            18,  
    maid_think =           19,
    hint_smile =           20,  
    hint_star =            21,  
    hint_think =           22,
    unknown =              23,  
    unknown_b =            24,  
  }

  [Serializable]
  public class Data
  {
    /// <summary>
    /// Identifies this entry among the elements of data.
    /// </summary>
    public string name;
	
    [Serializable]					// インスペクターで見えるように
    public struct Parameter{
      public Character chara;	       // キャラクター
      public Position pos;	       // 位置
      /// <summary>
      /// Event string for the line; it can be paired with the Event or System character values.
      /// </summary>
      public string eve;	       // イベント処理
      /// <summary>
      /// Shows the body text in the inspector as a five-line text box.
      /// </summary>
      [TextArea(5, 5)]
      public string text;	       // 本文
    }
	
    /// <summary>
    /// Lines in the order they are shown.
    /// </summary>
    public Parameter[] param;
  }
	
  public Data[] data;
}
