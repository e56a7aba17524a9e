using UnityEngine;

/// <summary>
/// Bottom-bar button for one consumable item. It is created by Open and destroyed through the pool
/// once the count runs out.
/// </summary>
public class BtnConsumeItem : MonoBehaviour 
{
	public ITEM_ID m_item_id; // 소모성 아이템인 경우에만
	public UISprite m_spr_item_icon;
	public UILabel m_lbl_item_cnt;	
	public UILabel m_lbl_item_lv;

	public void Open( ITEM_ID item_id, int item_value )
	{
		m_item_id = item_id;

		// 소비 아이템들 아이콘 이름들은 공통의 규칙을 따르게 한다.
		UpdateItemIcon( SingleTon<DbMgr>.inst.GetIconItemSpriteName( item_id ) );
		UpdateItemValue( item_value );
		UpdateHandler( item_id );	

		UpdateItemLv( SingleTon<GlobalApp>.inst.GetOwnClassItemLevel( item_id ) );
	}

	void UpdateHandler( ITEM_ID item_id)
	{			
		string script_name = SingleTon<DbMgr>.inst.GetConsumeItemUseHandleScriptName( item_id );
		// Adds the handler component named in the DB for this item and wires its
		// OnBtnConsumeItemDown to the button's click, in place of the handler of an earlier Open.
		ConsumeItemUseHandleBase cuh_old = gameObject.GetComponent<ConsumeItemUseHandleBase>();
		if( cuh_old != null ) Destroy( cuh_old );
		ConsumeItemUseHandleBase cuh = (ConsumeItemUseHandleBase)gameObject.AddComponent(script_name);
		EventDelegate ed_on_force_down = new EventDelegate();
		ed_on_force_down.target = cuh;
		ed_on_force_down.methodName = "OnBtnConsumeItemDown";		

		UIButton ub = gameObject.GetComponent<UIButton>();
		EventDelegate.Set( ub.onClick, ed_on_force_down );		
	}

	void UpdateItemValue(int n_value)
	{		
		m_lbl_item_cnt.text = n_value.ToString();		
	}

	void UpdateItemIcon( string sprite_name)
	{
		m_spr_item_icon.spriteName = sprite_name;
	}

	public void updateItemValueWithDirect(int n_value)
	{
		UpdateItemValue( n_value );

		EnableCoolDownBtn( n_value, m_lbl_item_cnt );
		PunchScaleGameObject( n_value, m_lbl_item_cnt.transform.parent );
	}

	void EnableCoolDownBtn( int n, UILabel lbl_cnt)
	{		        
        UIButton ub = NGUITools.FindInParents<UIButton>( lbl_cnt.transform );
        CooldownBtn cb = NGUITools.FindInParents<CooldownBtn>( lbl_cnt.transform );		
				
		// Stays enabled while the item count is above zero and no cooldown is running; a running
		// cooldown enables it when it ends. At zero the item is removed from its slot and the
		// button goes back to the pool right away.
		if( n > 0 && cb.m_b_ing == false)
		{
			ub.isEnabled = true;
		}
		else if( n <= 0 )
		{					
			SingleTon<GlobalApp>.inst.DelConsumeItemOnSlot( m_item_id );
			SingleTon<GameObjectPoolMgr>.inst.Destroy( gameObject, 0 );			
		}
	}

	void PunchScaleGameObject(int n, Transform tf)
	{
		if( n > 0 )
		{
			iTween.PunchScale( tf.gameObject, new Vector3( 1f, 1f, 1f ), 0.2f );
			SingleTon<SoundMgr>.inst.PlaySound( "snd_gui_balloon" );
		}
	}

	void UpdateItemLv( int n_item_lv)
	{
		m_lbl_item_lv.text = SingleTon<DbMgr>.inst.GetItemLevelString( n_item_lv );
	}
}
