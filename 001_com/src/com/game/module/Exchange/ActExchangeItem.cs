/*
 * Drives one row of an exchange list: it binds an NGUI object, shows an entry's countdown, cost
 * items and target item, keeps a quantity input within limits, and sends the exchange after the
 * player confirms. Init must run first so the child widgets are found. SetExchangeInfo then fills
 * the row and calls ShowNumInfo, which rebuilds maxNum from held amounts and the remaining
 * exchange count. Update must be called regularly by its owner to tick the countdown and to repeat
 * +/- steps while a button is held. Clicks, held presses and typing are all limited to the range
 * 1..maxNum.
 */
using System;
using UnityEngine;
using Com.Game.Utils;
using PCustomDataType;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.consts;
using com.game.utils;
using com.game.vo;

namespace Com.Game.Module.Exchange
{
	public class ActExchangeItem
	{
		/// <summary>
		/// Number of cost slots; the "+" separators between them number one fewer.
		/// </summary>
		const byte sourceNums=5;
		public  GameObject obj;
		public PExchange exchangeInfo;
		UILabel labName;
		UILabel labTime;
		UILabel labelTimesLimit;
		UIInput inpNum;
		Button btnExchange;
		Button btnNext;
		Button btnPre;
		GameObject[] jiahaoObjs;
		ItemContainer[] sourceItems;
		UILabel[] labNums;
		ItemContainer destItem;
		UILabel labDestNum;
		GameObject dengyuObj;
		
		bool pressNext;
		bool pressPre;
		UISprite spOver;//可上架/数量是否为0
		bool isDiambind_Mgr = false;
		/// <summary>
		/// Upper bound for the quantity input, rebuilt on every ShowNumInfo call.
		/// </summary>
		int maxNum;
		uint remainSecond=0;
		float lastAddTime=0;//长按增加，连续执行间隔时间
		float lastTime=0;//倒计时，每秒减1

		Vector3 dengyuPos;
		Vector3 destPos;
		public ActExchangeItem()
		{
		}
		
		
		public void Init(GameObject obj)
		{
			this.obj=obj;
			obj.SetActive (false);
			initView();
		}
		
		
		public void Update()
		{
			// A hidden row keeps neither its countdown nor its held buttons running.
			if(!obj.activeSelf)
				return;

			//倒计时
			if(remainSecond>0)
			{
				if(Time.time-lastTime>=1)
				{
					remainSecond--;
					lastTime=Time.time;
					SetTime();
				}
			}

			//长按+-
			if(pressNext || pressPre)
			{
				// While a button is held, one step is added every 0.3 seconds; the press handler
				// sets lastAddTime, so the first repeat comes 0.3 seconds after the press.
				if(Time.time-lastAddTime>0.3f)
				{
					lastAddTime=Time.time;
					int addNum=pressNext?1:-1;
					addInpNum(addNum);
				}
			}
		}
		void addInpNum(int add)
		{
			int num=int.Parse(inpNum.value);
			num+=add;
			// A step that would leave 1..maxNum is dropped, so from 1 a minus step does nothing.
			if(num>0 && num<=maxNum)
			{
				inpNum.value=num.ToString();
				// Passing false refreshes colours and the button for the new quantity without
				// touching the input again.
				ShowNumInfo(false);
			}
		}

		void SetTime()
		{
			if(remainSecond>0)
			{
				labTime.text=TimeUtil.GetTimeDdHhmmss((int)remainSecond);
			}
			else
			{
				labTime.text=LanguageManager.GetWord("ActExchangeItem_100");
			}
		}
		
		void initView()
		{	
			int i;
			GameObject item;
			ItemContainer tmpItem;
			
			btnExchange=NGUITools.FindInChild<Button>(obj,"btn_exchange");
			btnNext=NGUITools.FindInChild<Button>(obj,"btn_next");
			btnPre=NGUITools.FindInChild<Button>(obj,"btn_prev");
			labName=NGUITools.FindInChild<UILabel>(obj,"name");
			labTime=NGUITools.FindInChild<UILabel>(obj,"time");
			labelTimesLimit = NGUITools.FindInChild<UILabel>(obj,"timesLimit");
			inpNum=NGUITools.FindInChild<UIInput>(obj,"inp_exchnum");
			inpNum.value="1";
		
			spOver=NGUITools.FindInChild<UISprite>(obj,"over");
			NGUITools.SetActive(spOver,false);

			labDestNum = NGUITools.FindInChild<UILabel>(obj,"numdest");
			labDestNum.color=ColorConst.WHITE_COLOR;
			// Separator children are looked up as "jaihao"+i, exactly as spelled in the hierarchy.
			jiahaoObjs=new GameObject[sourceNums-1];
			for(i=0;i<jiahaoObjs.Length;i++)
			{
				jiahaoObjs[i]=NGUITools.FindChild(obj,"jaihao"+i);
			}
			
			sourceItems=new ItemContainer[sourceNums];
			labNums=new UILabel[sourceNums];
			for(i=0;i<sourceItems.Length;i++)
			{
				item = NGUITools.FindChild(obj,"source"+i);
				tmpItem = NGUITools.AddMissingComponent<ItemContainer>(item);
				tmpItem.initContainer();
				tmpItem.gameObject.transform.localScale=new Vector3(0.7f,0.7f,0.7f);
				sourceItems[i]=tmpItem;
				labNums[i]=NGUITools.FindInChild<UILabel>(obj,"num"+i);
			}
							
			item = NGUITools.FindChild(obj,"dest");
			// The original positions of the target item and "=" are saved so SetExchangeInfo can
			// restore them before shifting them for a shorter cost list.
			destPos=item.transform.localPosition;
			destItem = NGUITools.AddMissingComponent<ItemContainer>(item);
			destItem.initContainer();
			destItem.gameObject.transform.localScale=new Vector3(0.7f,0.7f,0.7f);

			dengyuObj= NGUITools.FindChild(obj,"dengyu");
			dengyuPos=dengyuObj.transform.localPosition;
		
			btnExchange.onClick=ExchangeOnClick;
			btnNext.onClick=NextOnClick;
			btnPre.onClick=PreOnClick;
			// Releasing the button clears the flag and lastAddTime, which stops the repeat in
			// Update.
			btnNext.onPress=(GameObject go ,bool state)=>{
				pressNext=state;
				lastAddTime=state?Time.time:0;
			};
			btnPre.onPress=(GameObject go ,bool state)=>{
				pressPre=state;
				lastAddTime=0;
				lastAddTime=state?Time.time:0;
			};
			// Typed input is limited here: with maxNum 3, typing 7 becomes "3", and "abc" or 0
			// becomes "1".
			inpNum.onChange.Add(new EventDelegate(this.OnInpNumChange));

			SetTime();
		}
		
		void OnInpNumChange()
		{
			int num;
			bool ret=int.TryParse(inpNum.value,out num);
			
			if(!ret)
			{
				inpNum.value="1";
			}
			else
			{
				if(num<1)
				{
					inpNum.value="1";
				}
				else if(num>maxNum)
					inpNum.value=maxNum.ToString();
			}
		}


		public void SetExchangeInfo(PExchange info)
		{
			exchangeInfo=info;
			// A null entry hides the row, and nothing else is updated.
			if(info==null)
			{
				obj.SetActive(false);
				return;
			}
			obj.SetActive(true);
			remainSecond=exchangeInfo.countdown;
			lastTime=Time.time;
			SetTime();

			labName.text=exchangeInfo.name;

			ExchangeMode.LimitType type=(ExchangeMode.LimitType)exchangeInfo.type;
			// The limit label is hidden for LimitType.No. Day uses one word key and any other type
			// uses another, each followed by sum.
			labelTimesLimit.gameObject.SetActive(type != ExchangeMode.LimitType.No);
			labelTimesLimit.text = type==ExchangeMode.LimitType.Day ? LanguageManager.GetWord ("ActExchangeItem_200") +exchangeInfo.sum 
				                    : LanguageManager.GetWord ("ActExchangeItem_300") + exchangeInfo.sum;

			destItem.setGoods(exchangeInfo.goodsId,0,true,0);
			destItem.updateGoodsSprite();
			destItem.transform.localPosition=destPos;
			dengyuObj.transform.localPosition=dengyuPos;


			// The first unused slot takes the target item, its count label and the "=". For
			// example, with two costs, slot 2 is the first empty one, so dest moves to source2 and
			// "=" moves to separator 1.
			bool firstNull=true;
			for(int i=0;i<sourceItems.Length;i++)
			{
				//source
				if(i<exchangeInfo.costList.Count)
				{
					sourceItems[i].SetActive(true);
					NGUITools.SetActive(labNums[i],true);
					sourceItems[i].setGoods(exchangeInfo.costList[i].id,0,true,0);
					sourceItems[i].updateGoodsSprite();
					if(i>0)
						jiahaoObjs[i-1].SetActive(true);
				}
				else
				{
					sourceItems[i].SetActive(false);
					NGUITools.SetActive(labNums[i],false);
					if(i>0)
						jiahaoObjs[i-1].SetActive(false);

					if(firstNull)
					{
						firstNull=false;
						destItem.transform.localPosition=sourceItems[i].transform.localPosition;
						labDestNum.transform.localPosition=labNums[i].transform.localPosition;
						dengyuObj.transform.localPosition=jiahaoObjs[i-1].transform.localPosition;
					}
				}
			}

			ShowNumInfo(true);

		}
		
		public void ShowNumInfo(bool bSetNum)
		{
			// The state is reset on every call, and the checks below may disable the button again.
			isDiambind_Mgr=false;
			ulong num=ulong.Parse(inpNum.value);
			btnExchange.label.color=Color.white;
			NGUITools.SetButtonEnabled(btnExchange,true);
			// The large sentinel means no cost has limited the quantity yet.
			maxNum=999999999;
			NGUITools.SetActive(spOver,exchangeInfo.type!=0 && exchangeInfo.count==0);

			for(int i=0;i<sourceNums;i++)
			{
				if(i<exchangeInfo.costList.Count)
				{
					ulong count=(ulong)Singleton<GoodsMode>.Instance.getGoodsCountInBag(exchangeInfo.costList[i].id);
					ulong need=exchangeInfo.costList[i].count*num;
					// These ids read a currency balance from MeVo instead of the bag count, and
					// their label shows only the unit cost. Bag items show "held/unit cost".
					if (exchangeInfo.costList [i].id == 900001u) {
						count = MeVo.instance.GetMoneyByType (StoreShopConst.MoneyType.Diam_Bind_First);
						labNums[i].text = exchangeInfo.costList[i].count.ToString ();
					}
					else if(exchangeInfo.costList [i].id == 900002u)
					{
						count = MeVo.instance.GetMoneyByType (StoreShopConst.MoneyType.Diam_Bind_First);
						labNums[i].text = exchangeInfo.costList[i].count.ToString ();
						// If the player holds too little of id 900002, no disabling happens here.
						// Instead this flag makes ExchangeOnClick show a second alert.
						isDiambind_Mgr = need > count;
					}
					else if (exchangeInfo.costList [i].id == 900003u) {
						count = MeVo.instance.gold;
						labNums[i].text = exchangeInfo.costList[i].count.ToString ();
					}
					else
						labNums[i].text=count+"/"+exchangeInfo.costList[i].count;

					// For example, holding 10 with a unit cost of 3 gives 3, while holding 2 gives
					// 0, which is raised to 1. The result is then capped by the remaining exchange
					// count.
					int curMaxNum=(int)(count/exchangeInfo.costList[i].count);
					curMaxNum=curMaxNum>0?curMaxNum:1;
					maxNum=Mathf.Min(maxNum,curMaxNum);	//当前拥有数量		
					maxNum=Mathf.Min(maxNum,(int)exchangeInfo.count);	//最大兑换次数
					labNums[i].color=count>=need?Color.white:Color.red;
					if(count<need || (exchangeInfo.type!=0 && exchangeInfo.count==0))
					{
						if(exchangeInfo.costList[i].id != 900002u)
						{
							btnExchange.label.color=Color.gray;
							NGUITools.SetButtonEnabled(btnExchange,false);
						}
					}
				}
			}
			labDestNum.text=exchangeInfo.num.ToString();
			// A zero count or an untouched sentinel gives 1, so the input range never becomes
			// empty.
			if(maxNum==999999999 || maxNum==0)
			{
				maxNum=1;
			}
			// If the input is above the new maxNum, it is cut down to it, and then one pass with
			// false recomputes need for that lower quantity. For example, 5 with maxNum 3 becomes
			// "3".
			if(bSetNum)
			{
				if(num>(ulong)maxNum)
					inpNum.value=maxNum.ToString();
				ShowNumInfo(false);
			}
		}

		
		void ExchangeOnClick( GameObject  go)
		{
			string name, color;
			GoodsConst.GetNameColor (exchangeInfo.goodsId, out name, out color);
			// The prompt shows the target in its quality colour, adds "× num" only when more than
			// one is given, and ends with the chosen quantity.
			ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord ("ActExchangeItem_400") +color +name +(exchangeInfo.num==1?string.Empty:" × "+exchangeInfo.num) + "[-] ×"+inpNum.value+"？", "OK_CANCEL", () => 
			{
				// After OK, the currency shortfall found in ShowNumInfo asks for one more
				// confirmation before sending.
				if(isDiambind_Mgr)
				{
					ConfirmMgr.Instance.ShowCommonAlert2 (LanguageManager.GetWord ("ActExchangeItem_500"), "ActExchange_Item", () => {
						//Waiting
						Singleton<WaitingView>.Instance.DelayOpenView(new Button[]{btnExchange});
						
						ushort num=ushort.Parse(inpNum.value);	
						Singleton<ExchangeMode>.Instance.DoExchange(exchangeInfo.id,num);
					}, LanguageManager.GetWord ("ConfirmView.Ok"), null,  LanguageManager.GetWord ("ConfirmView.Cancel"));
				}
				else
				{
					//Waiting
					Singleton<WaitingView>.Instance.DelayOpenView(new Button[]{btnExchange});
					
					ushort num=ushort.Parse(inpNum.value);	
					Singleton<ExchangeMode>.Instance.DoExchange(exchangeInfo.id,num);
				} 

			});
		}

		/// <summary>
		/// A single click steps by one. A held press repeats through Update.
		/// </summary>
		void NextOnClick( GameObject  go)
		{	
			addInpNum(1);
		}

		void PreOnClick( GameObject  go)
		{	
			addInpNum(-1);
		}
		
		
	}
}
