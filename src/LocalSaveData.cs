/*
 * Keeps the player's saved game state in two parallel shapes: a plain LocalSaveData that
 * XmlSerializer can write, and LocalSaveDataObscured, whose numbers and flags use anti-cheat
 * obscured types while in memory. Each shape has a Copy that takes the other shape and converts it
 * field by field, rebuilding the item lists entry by entry. Save and SaveFile turn the obscured
 * object into a plain one and serialize it to indented XML. Load and LoadFile read that XML back,
 * or start fresh through Init when nothing is stored, and then copy the result into the obscured
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


/// <summary>
/// XmlSerializer creates this type with its default constructor, so the field initializers are the
/// defaults for fresh data and for any element missing from stored XML.
/// </summary>
[Serializable]
public class LocalSaveData
{

    public string version			= "0.1";
	public int 		n_tutorial_user_touch_attack	= 3;
	public string 	last_suspended_date_time = string.Empty;
	public int 		n_last_local_push_noti_id	= -1;
	public bool b_local_push_noti	= true;
	public bool b_rewarded_first_rate	= false;
	public bool b_rewarded_first_play	= false;
	public bool b_rewarded_facebook_like	= false;
	public bool b_rewarded_twitter_follow	= false;
    public bool b_seen_prologue_first_play	= false;
    public bool b_seen_epilogue_first_play	= false;
    public bool b_win_last_boss_stage	= false;
	public bool b_efx_on	= true;
	public bool b_bgm_on	= true;
	public float f_efx_val	= 1f;
    public float f_bgm_val = 0.7f;
	public bool b_remove_ad		= false;
	public long n_best_reward_gold	= 0;
	public int n_best_stage_num	= 0;
	public int n_user_level		= 1;
	public int n_user_char_id	= 0;
	public int n_gold	= 0;
	/// <summary>
	/// Holds bare item ids without counts; Copy shares this list instance instead of rebuilding it.
	/// </summary>
	public List<ITEM_ID> l_consume_item_slots	= new List<ITEM_ID>();
	/// <summary>
	/// Init and AddMissingConsumeItem fill this list with zero-count entries, and HasConsumeItem
	/// searches it.
	/// </summary>
	public List<OwnItem> l_own_class_items	= new List<OwnItem>();
	public List<OwnItem> l_craft_item_slots	= new List<OwnItem>();
	public List<OwnItem> l_equip_item_slots	= new List<OwnItem>();
	public List<OwnItem> l_own_object_items	= new List<OwnItem>();
	
	
	/// <summary>
	/// Overwrites every field from the obscured source, converting each obscured value to its plain
	/// type, and returns this so the call can be chained. The four OwnItem lists are rebuilt with
	/// new objects. l_consume_item_slots becomes the same list instance as the source's, so a later
	/// change to either list shows in both.
	/// </summary>
	public LocalSaveData Copy( LocalSaveDataObscured src )
	{
		version	= src.version;
		n_tutorial_user_touch_attack	= src.n_tutorial_user_touch_attack;
		
		last_suspended_date_time  = src.last_suspended_date_time ;
		n_last_local_push_noti_id	= src.n_last_local_push_noti_id;
		
        b_local_push_noti	= src.b_local_push_noti;
		
		b_rewarded_first_rate	= src.b_rewarded_first_rate;
		b_rewarded_first_play	= src.b_rewarded_first_play;
		b_rewarded_facebook_like	= src.b_rewarded_facebook_like;
		b_rewarded_twitter_follow	= src.b_rewarded_twitter_follow;
        b_seen_prologue_first_play	= src.b_seen_prologue_first_play;
        b_seen_epilogue_first_play	= src.b_seen_epilogue_first_play;
		b_win_last_boss_stage	= src.b_win_last_boss_stage;
		
		b_efx_on	= src.b_efx_on;
		b_bgm_on	= src.b_bgm_on;
		
		f_efx_val	= src.f_efx_val;
		f_bgm_val	= src.f_bgm_val;

		b_remove_ad	= src.b_remove_ad;
		
		n_best_reward_gold	= src.n_best_reward_gold;
		n_best_stage_num	= src.n_best_stage_num;
		n_user_level	= src.n_user_level;
		n_user_char_id	= src.n_user_char_id;
		n_gold	= src.n_gold;
		
		l_consume_item_slots = src.l_consume_item_slots;
		AddOwnItem( this.l_own_class_items, src.l_own_class_items); 
		AddOwnItem( this.l_craft_item_slots, src.l_craft_item_slots); 
		AddOwnItem( this.l_equip_item_slots, src.l_equip_item_slots); 
		AddOwnItem( this.l_own_object_items, src.l_own_object_items); 

		return this;
	}
	
	
	/// <summary>
	/// Clears the destination first so repeated copies don't pile up duplicates, then adds one new
	/// OwnItem per source entry in the same order; an empty source leaves an empty destination.
	/// </summary>
	void AddOwnItem( List<OwnItem> l_dst, List<OwnItemObscured> l_src )
	{
		l_dst.Clear();
		foreach( OwnItemObscured own_item in l_src )
		{
			OwnItem item_new	= new OwnItem();
			
			l_dst.Add( item_new.Copy( own_item ) );
		}
	}
	
	
    /// <summary>
    /// Builds the item list for a brand-new save by replacing l_own_class_items with a zero-count
    /// entry for each ITEM_ID value up to Consume_Reserved, in enum order. Load and LoadFile call
    /// it when no stored data exists.
    /// </summary>
    public void Init()
    {
      l_own_class_items.Clear();
      foreach( ITEM_ID item_id in Enum.GetValues( typeof( ITEM_ID ) ) )
      {
		  // Compares the enums' underlying numbers, so every value declared numerically after
		  // Consume_Reserved is skipped.
		  if( item_id <= ITEM_ID.Consume_Reserved )
		  {
		      OwnItem item_new	= new OwnItem();
		      item_new.item_id	= item_id;
		      item_new.n_cnt	= 0;
		      
		      l_own_class_items.Add( item_new );
		  }
      }
    }
    
    /// <summary>
    /// Adds a zero-count entry for each ITEM_ID value not yet in l_own_class_items, so data saved
    /// before new ids existed gains them. Existing entries keep their counts. Each new entry is
    /// added before the next value is checked, so an enum value listed twice still gets only one
    /// entry. There is no Consume_Reserved limit here.
    /// </summary>
    public void AddMissingConsumeItem()
    {
       foreach( ITEM_ID item_id in Enum.GetValues( typeof( ITEM_ID ) ) )
      {
		   if( !HasConsumeItem( item_id ) )
		   {
		       OwnItem item_new	= new OwnItem();
		       item_new.item_id	= item_id;
		       item_new.n_cnt	= 0;
		       
		       l_own_class_items.Add( item_new );
		   }
	   }
    }
    

    /// <summary>
    /// Linear scan that returns true at the first entry with a matching id and false when the list
    /// is empty or has no match.
    /// </summary>
    private bool HasConsumeItem( ITEM_ID cand_item_id )
    {
		foreach( OwnItem item in l_own_class_items  )
			if ( item.item_id == cand_item_id )
				return true;
		
		return false;
    }

}





/// <summary>
/// Obscured form of OwnItem, in which level and count are ObscuredInt while id and uid stay plain.
/// Copy overwrites it from a plain item and returns this, so AddOwnItem can create and fill an item
/// in one expression.
/// </summary>
public class OwnItemObscured
{
	public ITEM_ID	item_id;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt n_lv	= 1;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt n_cnt	= 0;
	public string uid	= string.Empty;
	
	public OwnItemObscured Copy( OwnItem src )
	{
		item_id		= src.item_id;
		n_lv		= src.n_lv;
		n_cnt		= src.n_cnt;
		uid			= src.uid;

		return this;
	}
}



/// <summary>
/// In-memory form of the save data. Only the plain LocalSaveData is ever serialized, so every save
/// and load passes through a Copy conversion, which overwrites all of the defaults below.
/// </summary>
public class LocalSaveDataObscured
{
	public string version	= "0.1";
	public int 		n_tutorial_user_touch_attack	= 3;
	public string 	last_suspended_date_time = string.Empty;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt n_last_local_push_noti_id	= -1;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b_local_push_noti	= true;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b_rewarded_first_rate	= false;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b_rewarded_first_play	= false;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b_rewarded_facebook_like	= false;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b_rewarded_twitter_follow	= false;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b_seen_prologue_first_play	= false;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b_seen_epilogue_first_play	= false;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b_win_last_boss_stage	= false;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b_efx_on	= true;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b_bgm_on	= true;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat f_efx_val	= 1f;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat f_bgm_val = 0.3f;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b_remove_ad		= false;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong n_best_reward_gold	= 0;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt n_best_stage_num	= 0;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt n_user_level		= 1;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt n_user_char_id		= 0;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt n_gold	= 0;
	public List<ITEM_ID> l_consume_item_slots	= new List<ITEM_ID>();
	public List<OwnItemObscured> l_own_class_items	= new List<OwnItemObscured>();
	public List<OwnItemObscured> l_craft_item_slots	= new List<OwnItemObscured>();
	public List<OwnItemObscured> l_equip_item_slots	= new List<OwnItemObscured>();
	public List<OwnItemObscured> l_own_object_items	= new List<OwnItemObscured>();
	
	
	/// <summary>
	/// Mirrors LocalSaveData.Copy in the other direction. Plain values are converted into obscured
	/// ones, the OwnItem lists are rebuilt as new OwnItemObscured entries, and l_consume_item_slots
	/// is shared by reference.
	/// </summary>
	public LocalSaveDataObscured Copy( LocalSaveData src )
	{
		version	= src.version;
		n_tutorial_user_touch_attack	= src.n_tutorial_user_touch_attack;
		last_suspended_date_time  = src.last_suspended_date_time ;
		n_last_local_push_noti_id	= src.n_last_local_push_noti_id;
		
        b_local_push_noti	= src.b_local_push_noti;
		b_rewarded_first_rate	= src.b_rewarded_first_rate;
		b_rewarded_first_play	= src.b_rewarded_first_play;
		b_rewarded_facebook_like	= src.b_rewarded_facebook_like;
		b_rewarded_twitter_follow	= src.b_rewarded_twitter_follow;
        b_seen_prologue_first_play	= src.b_seen_prologue_first_play;
        b_seen_epilogue_first_play	= src.b_seen_epilogue_first_play;
		b_win_last_boss_stage	= src.b_win_last_boss_stage;
		
		b_efx_on	= src.b_efx_on;
		b_bgm_on	= src.b_bgm_on;
		
		f_efx_val	= src.f_efx_val;
		f_bgm_val	= src.f_bgm_val;

		b_remove_ad	= src.b_remove_ad;
		
		n_best_reward_gold	= src.n_best_reward_gold;
		n_best_stage_num	= src.n_best_stage_num;
		n_user_level	= src.n_user_level;
		n_user_char_id	= src.n_user_char_id;
		n_gold	= src.n_gold;
		
		l_consume_item_slots = src.l_consume_item_slots;
		AddOwnItem( this.l_own_class_items, src.l_own_class_items); 
		AddOwnItem( this.l_craft_item_slots, src.l_craft_item_slots); 
		AddOwnItem( this.l_equip_item_slots, src.l_equip_item_slots); 
		AddOwnItem( this.l_own_object_items, src.l_own_object_items); 
		
		

		return this;
	}
	
	
	
	/// <summary>
	/// Clears the destination, then adds one new OwnItemObscured per source entry in source order.
	/// </summary>
	void AddOwnItem( List<OwnItemObscured> l_dst, List<OwnItem> l_src )
	{
		l_dst.Clear();
		foreach( OwnItem own_item in l_src )
		{
			OwnItemObscured item_new	= new OwnItemObscured();
			
			l_dst.Add( item_new.Copy( own_item ) );
		}
	}
	

	
	/// <summary>
	/// Converts this object to plain data because XmlSerializer writes only the plain field set.
	/// The XML is built in a memory stream and stored as one string under the prefs key "lsd",
	/// which Load reads back.
	/// </summary>
	public void Save()
	{
		LocalSaveData localsavedata	= new LocalSaveData();
		localsavedata.Copy( this );

        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;
        settings.IndentChars = "\t";        
        
        using(MemoryStream memoryStream = new MemoryStream())
	    {	        
	        using(XmlWriter writer = XmlWriter.Create(memoryStream, settings))
	        {
				new XmlSerializer(localsavedata.GetType()).Serialize(writer, localsavedata);
				string strLocalSaveData = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
				
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString( "lsd", strLocalSaveData );
			}
		}
	}
	
	

	/// <summary>
	/// Restores this object from the "lsd" prefs string. Stored XML is deserialized and then topped
	/// up with missing item ids; a missing or empty string gets a fresh LocalSaveData filled by
	/// Init. Either way Copy replaces every field here. If the XML is malformed, Deserialize throws
	/// before Copy runs, so this object keeps its previous values.
	/// </summary>
	public void Load()
	{
		LocalSaveData localsavedata	= new LocalSaveData();
		

		string strLocalSaveData = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("lsd");
		if( !string.IsNullOrEmpty( strLocalSaveData ) )
		{
		    byte[] tempBytes		= Utility.GetBytes ( strLocalSaveData );
			using(MemoryStream memoryStream = new MemoryStream(tempBytes, 0, tempBytes.Length))
			{
				using(XmlReader reader = XmlReader.Create(memoryStream))
				{
					XmlSerializer ss= new XmlSerializer(typeof(LocalSaveData));
					
					localsavedata		= (LocalSaveData)ss.Deserialize(reader);
				}
			}

            localsavedata.AddMissingConsumeItem();
		}
		else
		{
            localsavedata.Init();
		}
		
		Copy( localsavedata );
	}

    /// <summary>
    /// Builds the same XML as Save, but File.WriteAllText writes it to the save path held by the
    /// GlobalApp singleton, replacing any existing file there.
    /// </summary>
    public void SaveFile(string fullpath)
    {
        LocalSaveData localsavedata = new LocalSaveData();
        localsavedata.Copy(this);

        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;
        settings.IndentChars = "\t";

        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(memoryStream, settings))
            {
                new XmlSerializer(localsavedata.GetType()).Serialize(writer, localsavedata);
                string strLocalSaveData = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());

                File.WriteAllText(SingleTon<GlobalApp>.inst.LOCAL_SAVE_DATA_FULL_PATH, strLocalSaveData);              
            }
        }
    }



    /// <summary>
    /// File counterpart of Load. It reads from the GlobalApp save path when a file exists there,
    /// and otherwise starts from Init. Only a missing file counts as new data; open or XML errors
    /// throw before Copy runs.
    /// </summary>
    public void LoadFile(string fullpath = "")
    {
        LocalSaveData localsavedata = new LocalSaveData();
        
        if ( File.Exists(SingleTon<GlobalApp>.inst.LOCAL_SAVE_DATA_FULL_PATH) )
        {
            using (FileStream fileStream = new FileStream(SingleTon<GlobalApp>.inst.LOCAL_SAVE_DATA_FULL_PATH, FileMode.Open))
            {
                using (XmlReader reader = XmlReader.Create(fileStream))
                {
                    XmlSerializer ss = new XmlSerializer(typeof(LocalSaveData));

                    localsavedata = (LocalSaveData)ss.Deserialize(reader);
                }
            }

            localsavedata.AddMissingConsumeItem();
        }
        else
        {
            localsavedata.Init();
        }

        Copy(localsavedata);
    }
}
