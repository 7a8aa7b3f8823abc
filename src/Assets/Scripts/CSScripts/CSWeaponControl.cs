/*
 * Runs a menu screen for browsing, unlocking, equipping and upgrading swords. ShowSelf builds a
 * horizontal carousel from the sword kinds and shows the equipped sword's details. Update then
 * turns mouse drags on a "scrollArea" collider into container movement, fling slowdown and
 * snapping one item onto TrShowPos, while CheckListPos scales, tilts and raises the items near
 * that point. Button handlers wait until all motion stops, read the centred item, point the shared
 * swordHandler at it with HandleSword, then unlock, equip or upgrade it and refresh the panel.
 * Local unlocks and upgrades are counted per sword and sent to the server before a buy dialog or
 * exit; leaving sends ChangeSword if the equipped sword changed, then CloseAndExit syncs cached
 * entries and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSWeaponControl : MonoBehaviour {

	/// <summary>
	/// Local offset under the main camera that ShowSelf gives this object after reparenting it to
	/// the camera.
	/// </summary>
	public Vector3 vPosOnCamera;
	/// <summary>
	/// Update ignores all input until ShowSelf sets this to true.
	/// </summary>
	public bool isShowingSelf;
	/// <summary>
	/// Indexed by sword number, not by list position; ShowSelf copies the listed entries into
	/// ListSelectItems.
	/// </summary>
	public GameObject[] ObjItems;

	/// <summary>
	/// Parallel to ListIntItems: index i holds the carousel object here and its sword number there,
	/// so any index found in one list is used in the other.
	/// </summary>
	public List<GameObject> ListSelectItems;

	public List<int> ListIntItems;

	/// <summary>
	/// Centre point of the carousel; intShowDis is the world-space x distance from it within which
	/// items grow.
	/// </summary>
	public Transform TrShowPos;
	public int intShowDis;

	/// <summary>
	/// Extra local y an item gets when it sits exactly on TrShowPos, scaled down linearly toward
	/// the edge of intShowDis.
	/// </summary>
	public int intYoffset;
	
	public Transform TrItemsContainer;
	
	private Ray ray;
	
	public Vector3 preContainerPos;
	
	/// <summary>
	/// X of the mouse at press; release compares against it to decide whether the drag counts as a
	/// fling.
	/// </summary>
	public float preMousePos;
	/// <summary>
	/// Mouse x from the previous held frame, so each frame moves the container only by the new
	/// delta.
	/// </summary>
	public float curMousePos;
	
	/// <summary>
	/// True only between a press that hit the scroll area and the following release.
	/// </summary>
	private bool isTouchArea = false;
	
	/// <summary>
	/// Pixels per second measured over the last frame before release; flStopDis is the fling speed
	/// still left, which Update eases toward zero.
	/// </summary>
	public float speed;
	public float flStopDis;
	
	/// <summary>
	/// isSpeedDown moves the container toward +x, isSpeedUp toward -x; at most one is set by a
	/// release.
	/// </summary>
	public bool isSpeedDown = false;
	public bool isSpeedUp = false;
	
	//容器左右边界(父级容器坐标点)
	public int ILeftValue;
	/// <summary>
	/// ShowSelf recomputes ILeftValue from IRightValue and the item count; Update and CheckListPos
	/// clamp the container's local x to this range.
	/// </summary>
	public int IRightValue;
	
	//每个宝物间隔(子容器之间的水平间距)
	public int IitemSpace;
	
	/// <summary>
	/// While true, Update slides the container each frame until ListSelectItems[iListPos] lies
	/// within 5 units of TrShowPos.
	/// </summary>
	public bool isTreasureMove = false;
	
	//ListSelectItems的下表
	public int iListPos = 0;
	
	public int iPrePos = 0;
	
	public int factor=10;        //使滚动宝物到中心出得更快的系数
	
	
	/// <summary>
	/// Extra scale at the exact centre (1 + 1.7 = 2.7). The "centred" test 1 + 0.85 = 1.85 is met
	/// only by an item within half of intShowDis of TrShowPos.
	/// </summary>
	public float flEnlargeFactor=1.7f;
	
	public GameObject ObjUpEffect_Weapon;
	
	public SpriteText ST_WepNinjaLv;
	public PackedSprite PS_WeaponName;
	public PackedSprite PS_WeaponLogo;
	public SpriteText ST_WepStory;
	public SpriteText ST_WepSkill;
	public SpriteText ST_WepName;
	
	/// <summary>
	/// TrWepLockLogo, TrWepUseLogo and TrWeapons are indexed by sword number.
	/// </summary>
	public Transform[] TrWepLockLogo;
	public Transform[] TrWepUseLogo;
	public Transform[] TrWeapons;
	public Transform TrQiangHua;

	//不足金币
	public Transform TrWepLockByMoney;

	//声望不足
	public Transform TrWepLockByPiece;
	
	//爵位不足
	public Transform TrWepLockByTitle;
	public SpriteText STWepTitleRequire;
	
	public PackedSprite PSWepPieceLogo;   
	public SpriteText STWepCurPiece;  
	public PackedSprite PSWepMoneyLogo;
	
	public Transform TrWepMinLvGreen;
	public SpriteText STWepMinLvGreen;
	public Transform TrWepMinLvRed;
	public SpriteText STWepMinLvRed;
	public CCNumericSprite STWepCost;
	
	public Transform TrWepState;
	
	public Transform TrWepBuyNor;
	public Transform TrWepBuyDis;
	
	public Transform TrWepUpgrade;
	public Transform TrWepMax;
	
	public Transform TrWepMaxHide;
	
	public Transform TrWepEquip;
	
	public CCNumericSprite STWepCurLv;
	public CCNumericSprite STWepNextLv;
	
	public SpriteText[] STWepDes;
	public SpriteText[] STWepCur;
	public SpriteText[] STWepNext;
	public SpriteText STWepArrowLast;
	
	public Transform[] TrWeaponStars;
	public PackedSprite[] PSWepUpHint;

	public Transform TrLeft;
	public Transform TrRight;
	
	public SpriteText  STTotalCoin;
	public SpriteText  STHammerCurrent;
	public SpriteText STHammerNeed;
	
	public Transform TrSpecialWeapon;
	public Transform TrWepUpgradeBtn;

	/// <summary>
	/// The four text tables are indexed by sword number, so their order must follow the SwordName
	/// values used by ShowWeapon and OnUpgradeWeapon.
	/// </summary>
	private string[] StrChinese_WepStory = { "听说是小黑充话费的时候送的。\n所有角色默认装备的剑。",
		"号令金钱之剑，上面的金币可不是胶水黏上去的",
		"燃烧着不灭的烈焰，所以很烫手",
		"与雷神誓约之剑",
		"绝地武士因没酒钱把它抵押在本店",
		"大禹所斩之龙拔下的龙毫所制之笔",
		"佛祖游道所得之剑",
		"苹果公司于2043年推出的手机。'\n'功能强大，而且很长！",
		"刀刃如黑影绝风一般归于无形",
		"封印着魔王撒旦的容器",
		"寄宿着神龙的至尊之剑"
	};
	private string[] StrChinese_WepSkill={

		"运气护身，可在一定时间内抵消一次伤害",
		"一定时间内吸收所有忍币",
		"烈火围绕自身，烧尽接近的敌人",
		"受雷神无敌护佑，无视一切攻击",
		"绝地武士的绝学，如闪光一般，穿梭斩击！",
		"用墨汁画出两条黑龙守护自身，吞噬一切敌人",
		"召唤佛祖法轮保护自身，抵挡攻击，吸收忍币",
		"用闪电给iphone20充电，化身狂雷之神",
		"以绝影之速向前冲刺，消灭所有敌人",
		"受魔王的庇佑，天降神火烧尽一切敌人",
		"召唤神龙，吞噬包括敌人和忍币在内的一切"
	};
	
	private string[] StrChinese_WepName = { "真元护体", "万金归引", "烈火送葬", "义雷天盾", "追龙雷遁", "墨龙缭舞", "佛法天轮", 	"天暴雷神", "绝影疾风","天火送葬", "通灵龙王" };
	
	private string[] StrWeaponName={"无名刀","","烈焰刀","义雷剑","绝地光剑","龙毫笔","梵尊剑","iphone20","黑风剑","魔焰刀","龙王剑"};

	/// <summary>
	/// Badge that ShowSelf attaches to the first locked title-unlocked sword while the
	/// "SwordNewState" flag is "1".
	/// </summary>
	public Transform TrNewLogo;

	/// <summary>
	/// Per-sword count of local unlocks and upgrades not yet reported to the server. Its 11 slots
	/// map one-to-one onto the 11 counters passed to OperateSword.
	/// </summary>
	private byte[] mWeaponOperation;
	/// <summary>
	/// Which purchase dialog to open after a sync: -1 none, 0 jade, 1 coins, 2 hammer material;
	/// ShowBuyMoneyDialog resets it to -1.
	/// </summary>
	private int iLackMoneyHint=-1;
	/// <summary>
	/// Sword number of the badged title sword, so ShowWeapon removes the badge only when that sword
	/// is shown.
	/// </summary>
	private int iTitleSwordIdx;

	/// <summary>
	/// Each frame handles, in order, press, hold, release, fling and snap; only one of fling or
	/// snap is normally active, and each step calls CheckListPos to rescale and clamp.
	/// </summary>
	private void Update () {
		if(PublicHolder.Instance.GlobalData.theGameState != CSGlobalData.EGameState.G_Menu)
			return;
		if(!isShowingSelf)
			return;
		//如果是安卓平台，就用Input.touchCount，Input.GetTouch(0).phase==TouchPhase.Began/Moved/Ended
		if(Input.GetMouseButtonDown(0)){
			// Only a press whose ray hits a collider tagged "scrollArea" starts a drag; presses
			// elsewhere leave isTouchArea false, so hold and release do nothing.
			ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if(Physics.Raycast(ray, out hit, Mathf.Infinity) && hit.collider.tag=="scrollArea"){
				// A CheckWeaponPos still queued from the previous release would otherwise start a
				// snap in the middle of the new drag.
				CancelInvoke("CheckCharacterPos");    //停止底片的checkListPos
				CancelInvoke("CheckWeaponPos");
				isSpeedUp = false;
				isSpeedDown = false;//开始触碰，速度归零
				isTreasureMove = false;
				
				preContainerPos = TrItemsContainer.transform.localPosition;  //前后container的差值必为零，因为中途也在不断地归零；代表点击之前的性质
				preMousePos = Input.mousePosition.x;
				curMousePos = Input.mousePosition.x;
				isTouchArea = true;
			}
		}
		// Holding the button cancels any fling every frame, even when the press began outside the
		// scroll area.
		if(Input.GetMouseButton(0)){
			isSpeedUp = false;
			isSpeedDown = false;//速度归零
			if(isTouchArea){
				CheckListPos();
				
				// Drag is damped to 40%: moving the mouse 50 px moves the container 20 units.
				float distance = (Input.mousePosition.x - curMousePos)*0.4f;    //计算出滑动的距离(实际上也可以做成滑动方向的矩阵)
				curMousePos = Input.mousePosition.x;
				
				TrItemsContainer.transform.localPosition += new Vector3(distance, 0, 0);
				//边界保护，超出边界则强制设置成边界值，防止在拖动的时候闪跳
				if(TrItemsContainer.localPosition.x > IRightValue){
					TrItemsContainer.localPosition =  new Vector3(IRightValue, TrItemsContainer.localPosition.y, TrItemsContainer.localPosition.z);
				}
				if(TrItemsContainer.localPosition.x < ILeftValue){
					TrItemsContainer.localPosition =  new Vector3(ILeftValue, TrItemsContainer.localPosition.y, TrItemsContainer.localPosition.z);
				}
			}
		}
		// On release a long enough drag becomes a fling in the drag direction, and a delayed
		// CheckWeaponPos later chooses the item to snap to.
		if(Input.GetMouseButtonUp(0)){	
			iPrePos = iListPos;
			if(isTouchArea){
				// Example: a 12 px move in a 0.02 s frame gives speed 600, then flStopDis 300.
				speed = (Input.mousePosition.x - curMousePos) / Time.deltaTime;  //speed为抬起一瞬间的爆发力，正解不会有变速，但在这里因为有Time.DeltaTime不正确，有点类似与瞬时速度的感念
				isSpeedUp = false;//速度归零
				isSpeedDown = false;
				// If the pointer ends within 30 px of where it was pressed, no fling starts and
				// only the delayed snap runs.
				if(Mathf.Abs(Input.mousePosition.x-preMousePos) > 30){
					if(speed >=0){
						isSpeedDown = true;
					}else{
						isSpeedUp = true;
					}
				}
				
				//对依次滚动距离做限制，600
				flStopDis = Mathf.Abs(speed) * 0.5f;
				// Caps the fling at 600 units per second, reached from |speed| of 1200 or more.
				if(flStopDis > 600){
					flStopDis = 600;
				}
				isTouchArea = false;
				
				// CheckWeaponPos keeps rescheduling itself every 0.1 s until the fling and snap
				// flags are all false.
				Invoke("CheckWeaponPos", 0.1f);
			}
		}
		if(isSpeedUp){
			CheckListPos(); 
			// FloatUpdate eases flStopDis toward 0 at rate 3; while it stays above 80 the
			// container keeps drifting by flStopDis * deltaTime.
			flStopDis = iTween.FloatUpdate(flStopDis, 0, 3);
			if(flStopDis > 80){
				TrItemsContainer.localPosition -= new Vector3(flStopDis * Time.deltaTime, 0, 0);
			}else{
				// Scans from the last index down to 1 and picks the first item grown above scale
				// 1, which means it lies within intShowDis of TrShowPos. If none qualifies, no
				// snap starts here and the pending CheckWeaponPos chooses a target.
				for(int i=ListSelectItems.Count-1;i>0;i--){
					if(ListSelectItems[i].transform.localScale.x > 1){
						iListPos = i;
						isTreasureMove = true;
						break;
					}
				}
				isSpeedUp = false;
			}
		}
		if(isSpeedDown){
			CheckListPos();
			flStopDis = iTween.FloatUpdate(flStopDis, 0, 3);
			if(flStopDis > 80){
				TrItemsContainer.localPosition += new Vector3(flStopDis * Time.deltaTime, 0, 0);
			}else{
				// Mirror of the leftward case, scanning from index 0 upward, so the lowest
				// qualifying index wins.
				for(int i=0;i<ListSelectItems.Count;i++){
					if(ListSelectItems[i].transform.localScale.x > 1){
						iListPos = i;
						isTreasureMove = true;
						break;
					}
				}
				isSpeedDown = false;
			}
		}
		//点击按钮快速滑动到指定宝物
		if(isTreasureMove){
			// Step size grows with distance: 100 units away with factor 10 and a 0.02 s frame
			// moves 20 units. The sign of the x difference sets the direction, and the ±5 band
			// ends the snap.
			if(ListSelectItems[iListPos].transform.position.x - TrShowPos.position.x > 5){
				TrItemsContainer.localPosition -= new Vector3((ListSelectItems[iListPos].transform.position - TrShowPos.position).magnitude * Time.deltaTime * factor, 0, 0);
			}else if(ListSelectItems[iListPos].transform.position.x - TrShowPos.position.x < -5){
				TrItemsContainer.localPosition += new Vector3((ListSelectItems[iListPos].transform.position - TrShowPos.position).magnitude * Time.deltaTime * factor, 0, 0);
			}else{
				isTreasureMove = false;
			}
			CheckListPos();
		}
	}
	
	private void ClickShowCoins(){
		CSBtnManager.singleBtnManager.ClickShowCoins();
	}
	
	private void ClickShowJade(){
		CSBtnManager.singleBtnManager.ClickShowJade();
	}


	//根据ABTest的原理，只能运行到一个方法内并判断是否在左右边界内（原因是需要保证宝物未滚动时候的大小比例）
	private void CheckListPos(){
		// Scaling runs only while the container is inside its bounds; outside them it is clamped
		// below and the fling toward that side is cancelled.
		if(TrItemsContainer.localPosition.x <= IRightValue){
			if(TrItemsContainer.localPosition.x >= ILeftValue){
				for(int i=0;i<ListSelectItems.Count;i++){
					if(Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)>intShowDis ){
						// Items beyond intShowDis go back to plain scale, no tilt and y 0 at once,
						// so leaving items don't keep stale sizes.
						ListSelectItems[i].transform.localScale = Vector3.one;
						ListSelectItems[i].transform.localEulerAngles = Vector3.zero;  //不能用iTween否则显示有延迟
						ListSelectItems[i].transform.localPosition = new Vector3(ListSelectItems[i].transform.localPosition.x, 0, ListSelectItems[i].transform.localPosition.z);
					}else{
						// t = (intShowDis - d) / intShowDis runs from 0 at the edge to 1 at the
						// centre. With intShowDis 100 and d 40, t = 0.6, giving scale 2.02, 18°
						// tilt and y 0.6 * intYoffset.
						ListSelectItems[i].transform.localScale = Vector3.one*(1 + (intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)) / intShowDis* flEnlargeFactor);
						ListSelectItems[i].transform.localEulerAngles = new Vector3(0, 0, (intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)) / intShowDis * 30);
						ListSelectItems[i].transform.localPosition = new Vector3(ListSelectItems[i].transform.localPosition.x, (intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)) / intShowDis*intYoffset, ListSelectItems[i].transform.localPosition.z);   	
					}
				}
			}
		}
		// Hitting the right bound ends a rightward fling and hitting the left bound ends a
		// leftward one; the container is then clamped so items never leave the range.
		if(TrItemsContainer.localPosition.x > IRightValue){
			isSpeedDown = false;
			TrItemsContainer.localPosition =  new Vector3(IRightValue, TrItemsContainer.localPosition.y, TrItemsContainer.localPosition.z);
		}
		if(TrItemsContainer.localPosition.x < ILeftValue){
			isSpeedUp = false;
			TrItemsContainer.localPosition =  new Vector3(ILeftValue, TrItemsContainer.localPosition.y, TrItemsContainer.localPosition.z);
		}
	}
	
	//找到显示在中间的宝物，返回宝物
	public int CheckWeaponPos(){
		if(isTreasureMove || isSpeedUp || isSpeedDown){
			Invoke("CheckWeaponPos", 0.1f);
			return -1;
		}
		bool isTripPos = false;
		for(int i=0;i<ListSelectItems.Count;i++){
			if(ListSelectItems[i].transform.localScale.x >= (1+flEnlargeFactor*0.5f)){
				iListPos = i;
				isTripPos = true;
				isTreasureMove = true;
				break;
			}
		}
		if(!isTripPos){
			// With no item large enough, the container's side of its range midpoint chooses the
			// item: the right half gives index 0, the left half the last index.
			if(TrItemsContainer.localPosition.x>(ILeftValue+IRightValue)*0.5f){
				iListPos = 0;
			}else{
				iListPos = ListSelectItems.Count - 1;
			}
			isTreasureMove = true;
		}
		
		ShowWeapon(ListIntItems[iListPos]);
		return ListIntItems[iListPos];
	}
	
	/// <summary>
	/// Maps a sword number to its carousel index by linear search; a sword not in the list yields
	/// 0, the first item.
	/// </summary>
	private int FindTreasurePos(int iValue){
		for(int i=0;i<ListIntItems.Count;i++){
			if(ListIntItems[i]==iValue){
				return i;
			}
		}
		return 0;
	}
	
	
	public void ShowSelf(){

		// Starting a fresh session of unsent operations; 11 matches the operation counters sent to
		// the server.
		mWeaponOperation = new byte[11];
		for(int i=0;i<mWeaponOperation.Length;i++){
			mWeaponOperation[i] = 0;
		}
		iLackMoneyHint = -1;
		isShowingSelf=true;
		ListSelectItems.Clear();
		ListIntItems.Clear();
		// Runs first so title swords whose required rank is already met get unlocked before the
		// locked-title filter below reads IsLocked.
		CheckWeaponLockState(true);
		//找出未解锁武器中灰色武器序号
		bool isShowedTitleSword=false;
		ListIntItems = new List<int>();
		// Three sword kinds are skipped and never appear in the carousel. Of the locked title
		// swords, only the lowest-numbered one is listed; every other sword is listed.
		for(int i=0;i<PublicHolder.Instance.GlobalData.SwordKind;i++){

			if(((SwordName)i)==SwordName.JinLingJian)
				continue;
			if(((SwordName)i)==SwordName.IPHONE20)
				continue;
			if(((SwordName)i)==SwordName.MoYanDao)
				continue;

			// HandleSword points the shared swordHandler at sword i, so the properties read below
			// describe that sword.
			PublicHolder.Instance.GlobalData.swordHandler.HandleSword((SwordName)i);

			if(PublicHolder.Instance.GlobalData.swordHandler.TypeOfUnlock==UnlockType.ByTitle){
				if(PublicHolder.Instance.GlobalData.swordHandler.IsLocked){
					if(!isShowedTitleSword){
						iTitleSwordIdx = (int)PublicHolder.Instance.GlobalData.swordHandler.Name;
						isShowedTitleSword = true;
						ListIntItems.Add(i);
						// The badge is reparented onto that sword's carousel object so it moves
						// and scales with it.
						if(CSDataTool.Instance.GetString("SwordNewState", "0", true)=="1"){
							TrNewLogo.parent = ObjItems[i].transform;
							TrNewLogo.localScale = Vector3.one;
							TrNewLogo.localPosition = new Vector3(10f, 10f, -5f);
							TrNewLogo.localEulerAngles = new Vector3(0f, 0f, 40f);
						}
					}
				}else{
					ListIntItems.Add(i);
				}
			}else{
				ListIntItems.Add(i);
			}
		}

		// The lists are built in the same order, so index i of ListSelectItems shows sword
		// ListIntItems[i].
		ListIntItems.Sort();
		for(int i=0;i<ListIntItems.Count;i++){
			ListSelectItems.Add(ObjItems[ListIntItems[i]]); 
		}
		
		// Allows 70 units of scroll per listed item: 8 items put ILeftValue 560 below IRightValue.
		ILeftValue = IRightValue - 70*ListIntItems.Count; 
		
		// Starts on the equipped sword; if that sword is not listed, FindTreasurePos falls back to
		// index 0.
		iListPos = FindTreasurePos((int)PublicHolder.Instance.GlobalData.ninjaInUse.SwordName);
		// Remembered so leaving the screen can tell whether the equipped sword changed and needs a
		// ChangeSword request.
		preWeapon = (byte)PublicHolder.Instance.GlobalData.ninjaInUse.SwordName;
		ShowWeapon((int)PublicHolder.Instance.GlobalData.ninjaInUse.SwordName);
		
		isTreasureMove = true;  //开始让图片归位
		
		// Lays the items out IitemSpace apart in container space; the next loop then sizes them
		// once before the snap animation starts.
		for(int i=0;i<ListSelectItems.Count;i++){
			ListSelectItems[i].transform.localScale = Vector3.one;
			ListSelectItems[i].transform.localPosition = new Vector3(0+i*IitemSpace, 0, 0);
		}
		
		for(int i=0;i<ListSelectItems.Count;i++){
			if(Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)>intShowDis ){
				ListSelectItems[i].transform.localScale = Vector3.one;
				ListSelectItems[i].transform.localPosition = new Vector3(ListSelectItems[i].transform.localPosition.x, 0, ListSelectItems[i].transform.localPosition.z);
			}else{
				// This first pass leaves out flEnlargeFactor and tilt, so an item here peaks at
				// scale 2; CheckListPos reapplies the full formula once movement begins.
				ListSelectItems[i].transform.localScale = Vector3.one * (1 + (intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)) / intShowDis );		
				ListSelectItems[i].transform.localPosition = new Vector3(ListSelectItems[i].transform.localPosition.x, (intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)) / intShowDis*intYoffset, ListSelectItems[i].transform.localPosition.z);
			}
		}

		if(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName==NinjaName.monkey){
			CSNinja.singleNinja.ShowCloud();
		}
		
		PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName);
		CSBtnManager.singleBtnManager.NinjaShowOn(false,false);
		// Parenting to the camera keeps the screen fixed in view at vPosOnCamera.
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition=vPosOnCamera;

		ST_WepNinjaLv.Text = "[ Lv." + PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel.ToString() + "]";
	}
	
	private byte preWeapon;
	private Transform theSelectWep;
	
	/// <summary>
	/// Only sets the target; Update performs the slide and CheckListPos the resizing.
	/// </summary>
	private void TreasureToShowPos(int pos){
		isTreasureMove = true;
		iListPos = pos;
	}
	
	/// <summary>
	/// Each ClickWeaponN maps sword number N to its carousel index; a sword that is not listed
	/// resolves to index 0.
	/// </summary>
	private void ClickWeapon0(){
		TreasureToShowPos(FindTreasurePos(0));     
	}
	
	private void ClickWeapon1(){
		TreasureToShowPos(FindTreasurePos(1));
	}
	
	private void ClickWeapon2(){
		TreasureToShowPos(FindTreasurePos(2));
	}
	
	private void ClickWeapon3(){
		TreasureToShowPos(FindTreasurePos(3));
	}
	
	private void ClickWeapon4(){
		TreasureToShowPos(FindTreasurePos(4));
	}
	
	private void ClickWeapon5(){
		TreasureToShowPos(FindTreasurePos(5));
	}
	
	private void ClickWeapon6(){
		TreasureToShowPos(FindTreasurePos(6));
	}
	
	private void ClickWeapon7(){
		TreasureToShowPos(FindTreasurePos(7));
	}
	
	private void ClickWeapon8(){
		TreasureToShowPos(FindTreasurePos(8));
	}
	
	private void ClickWeapon9(){
		TreasureToShowPos(FindTreasurePos(9));
	}
	
	private void ClickWeapon10(){
		TreasureToShowPos(FindTreasurePos(10));
	}
	
	private void ClickWeapon11(){
		TreasureToShowPos(FindTreasurePos(11));
	}
	
	
	//选择武器(切换神器宝物)
	private void ClickChooseWeapon(){
		print("click choose weapon");
		// Retries every 0.1 s until the carousel is still, so the "centred" test below sees final
		// scales.
		if(isTreasureMove || isSpeedUp || isSpeedDown){
			Invoke("ClickChooseWeapon", 0.1f);
			return;
		}
		// If no item reaches the 1.85 centred scale, iListPos keeps its last value.
		for(int i=0;i<ListSelectItems.Count;i++){
			if(ListSelectItems[i].transform.localScale.x >= (1+flEnlargeFactor*0.5f)){
				iListPos = i;
				break;
			}
		}
		
		PublicHolder.Instance.GlobalData.swordHandler.HandleSword((SwordName)ListIntItems[iListPos]);
		
		//如果当前武器未解锁
		if(PublicHolder.Instance.GlobalData.swordHandler.IsLocked){
			if(PublicHolder.Instance.GlobalData.swordHandler.TypeOfUnlock==UnlockType.ByTitle){
				// For title unlocks, UnlockCost is the index of the required title name in
				// strTitleName.
				string strTitleName=PublicHolder.Instance.GlobalData.strTitleName[(int)PublicHolder.Instance.GlobalData.swordHandler.UnlockCost];//知道当前玩家称号及显示称号相应名称
				CSBtnManager.singleBtnManager.ShowNotEnoughLv(strTitleName,false,0,true);
			}else if(PublicHolder.Instance.GlobalData.swordHandler.TypeOfUnlock == UnlockType.ByPiece){
				// The number passed to ShowNotEnoughLv is 3 for MoYanDao and 2 for any other
				// piece-unlocked sword.
				int itemp = 0;
				if(PublicHolder.Instance.GlobalData.swordHandler.Name == SwordName.GuangJian)
					itemp = 2;
				else if(PublicHolder.Instance.GlobalData.swordHandler.Name == SwordName.MoYanDao)
					itemp = 3;
				else
					itemp = 2;
				
				// Shows progress as owned/required, e.g. "3/10".
				string str_ms = PublicHolder.Instance.GlobalData.swordHandler.HavePiece.ToString()+"/"+PublicHolder.Instance.GlobalData.swordHandler.UnlockCost.ToString();
				CSBtnManager.singleBtnManager.ShowNotEnoughLv(str_ms,true,itemp,false);
			}else{
				// Coin and jade unlocks also need the ninja's level; once that is met,
				// ChangeWeapon attempts the purchase.
				if(PublicHolder.Instance.GlobalData.swordHandler.MinLevelToUse>PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel){
					CSBtnManager.singleBtnManager.ShowNotEnoughLv(PublicHolder.Instance.GlobalData.swordHandler.MinLevelToUse.ToString(),false,0,false);
				}
				else
					ChangeWeapon();
			}
		}else{
			if(PublicHolder.Instance.GlobalData.swordHandler.MinLevelToUse>PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel){
				CSBtnManager.singleBtnManager.ShowNotEnoughLv(PublicHolder.Instance.GlobalData.swordHandler.MinLevelToUse.ToString(),false,0,false);
			}
			else
				ChangeWeapon();
		}
	}


	/// <summary>
	/// Expects swordHandler to point at the chosen sword already, as ClickChooseWeapon arranges. A
	/// locked sword is unlocked (and recorded) first; a failed unlock sets the coin or jade hint,
	/// syncs and returns without equipping.
	/// </summary>
	public void ChangeWeapon(){

		if(PublicHolder.Instance.GlobalData.swordHandler.IsLocked){
			//解锁武器，扣除相应金币或忍玉数量
			print(" no suppose to be here ");
			if(PublicHolder.Instance.GlobalData.swordHandler.UnlockSword(false)){
				AddWeaponOperation((int)PublicHolder.Instance.GlobalData.swordHandler.Name);
				PublicHolder.Instance.GlobalData.ninjaInUse.ChangeSword(PublicHolder.Instance.GlobalData.swordHandler.Name);
				TrWepUpgrade.localScale = Vector3.one;
				TrWepUpgrade.localPosition = new Vector3(300, TrWepUpgrade.localPosition.y, TrWepUpgrade.localPosition.z);
				// The state panel slides out over 0.5 s, then the upgrade panel slides in after
				// 0.5 s and the upgrade badge springs in at 0.8 s.
				iTween.MoveTo(TrWepState.gameObject, iTween.Hash("x", 300, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
				iTween.MoveTo(TrWepUpgrade.gameObject, iTween.Hash("x", 130, "time", 0.3f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
				iTween.ScaleTo(TrQiangHua.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.2f, "delay", 0.8f, "easetype", iTween.EaseType.spring));
				CheckSpecialWepon();
			}else{
				//不能解锁，弹出提示窗口
				if(PublicHolder.Instance.GlobalData.swordHandler.TypeOfUnlock==UnlockType.ByJade){
					// Jade shortage maps to dialog 0 and coin shortage to dialog 1; other unlock
					// types show no dialog here.
					iLackMoneyHint = 0;
					SyncWeaponInfo();
				}else if(PublicHolder.Instance.GlobalData.swordHandler.TypeOfUnlock==UnlockType.ByCoin){
					iLackMoneyHint = 1;
					SyncWeaponInfo();
				}
				return;
			}
		}else{
			PublicHolder.Instance.GlobalData.ninjaInUse.ChangeSword(PublicHolder.Instance.GlobalData.swordHandler.Name);
			ShowWeapon((int)PublicHolder.Instance.GlobalData.swordHandler.Name);
		}
		
		PlayEquipWeaponAnim();
		ShowSeletedWeapon();
	}

	//显示已选择的武器
	private void ShowSeletedWeapon(){
		UpdateWepLvView();
		int iValue = (int)PublicHolder.Instance.GlobalData.ninjaInUse.SwordName;
		TrWepLockLogo[iValue].localScale = Vector3.zero;
		TrWepUseLogo[iValue].localScale = Vector3.one;
		TrWepUseLogo[iValue].GetComponent<PackedSprite>().DoAnim(1);
		CheckWeaponLockState(false);
	}

	public void CheckWeaponLockState(bool isDoAnim=false){
		
		CSNinja.singleNinja.PSWeapon.DoAnim((int)PublicHolder.Instance.GlobalData.ninjaInUse.SwordName);
		// Starts at sword 1, so sword 0's logos are never changed here. It leaves swordHandler
		// pointing at the last sword kind, so callers call HandleSword again before reading it.
		for(int i=1;i<PublicHolder.Instance.GlobalData.SwordKind;i++){
			TrWepUseLogo[i].localScale = Vector3.zero;
			
			PublicHolder.Instance.GlobalData.swordHandler.HandleSword((SwordName)i);
			if(PublicHolder.Instance.GlobalData.swordHandler.TypeOfUnlock==UnlockType.ByTitle){   //是否为称号武器
				if(PublicHolder.Instance.GlobalData.swordHandler.IsLocked){
					// A locked title sword unlocks automatically once the player's title value
					// reaches its UnlockCost.
					if((int)PublicHolder.Instance.GlobalData.Title.Title>=(int)PublicHolder.Instance.GlobalData.swordHandler.UnlockCost){
						PublicHolder.Instance.GlobalData.swordHandler.UnlockSword(false);
					}
				}
			}
			
			if(PublicHolder.Instance.GlobalData.swordHandler.IsLocked){
				TrWepLockLogo[i].localScale = Vector3.one;
				continue;
			}else{
				TrWepLockLogo[i].localScale = Vector3.zero;
			}
		}
		// Every ninja whose sword value is not 0 shows that sword's in-use logo, using the ninja
		// index as the animation frame.
		for(int i=0;i<PublicHolder.Instance.GlobalData.NinjaKind;i++){
			PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)i);   //改变stcsv表忍者数据
			if(PublicHolder.Instance.GlobalData.ninjaHandler.SwordName!=0){
				int iSword =  (int)PublicHolder.Instance.GlobalData.ninjaHandler.SwordName;
				TrWepUseLogo[iSword].localScale = Vector3.one;
				TrWepUseLogo[iSword].GetComponent<PackedSprite>().DoAnim(i);
			}
		}
	}


	//显示武器资料
	public void ShowWeapon(int pos){
		PublicHolder.Instance.GlobalData.swordHandler.HandleSword((SwordName)pos);
		// Puts the state panel back at x 130, where ChangeWeapon's unlock animation moves it to
		// 300.
		TrWepState.localPosition = new Vector3(130, TrWepState.localPosition.y, TrWepState.localPosition.z);
		
		PS_WeaponLogo.DoAnim(pos);
		PS_WeaponName.DoAnim(pos);
		
		ST_WepStory.Text = StrChinese_WepStory[pos];
		ST_WepSkill.Text = StrChinese_WepSkill[pos];
		ST_WepName.Text = StrChinese_WepName[pos];
		
		int iValue = PublicHolder.Instance.GlobalData.swordHandler.GetWeaponStar();
		// Shows one star per GetWeaponStar level and hides the rest.
		for(int i=0;i<TrWeaponStars.Length;i++){
			if(i<iValue){
				TrWeaponStars[i].gameObject.SetActive(true);
			}else{
				TrWeaponStars[i].gameObject.SetActive(false);
			}
		}
		
		if(PublicHolder.Instance.GlobalData.swordHandler.IsLocked){//如果是选择未解锁武器
			TrWepUpgrade.localScale = Vector3.zero;
			TrWepMax.localScale = Vector3.zero;
			TrWepEquip.localScale = Vector3.zero;
			TrQiangHua.localScale = Vector3.zero;
			CheckWepMinLvColor();
			
			if(PublicHolder.Instance.GlobalData.swordHandler.TypeOfUnlock==UnlockType.ByCoin||PublicHolder.Instance.GlobalData.swordHandler.TypeOfUnlock==UnlockType.ByJade){
				TrWepLockByMoney.localScale = Vector3.one;
				TrWepLockByPiece.localScale = Vector3.zero;
				TrWepLockByTitle.localScale = Vector3.zero;
				// Frame 1 is the jade icon and frame 0 the coin icon, as chosen by
				// CheckWepUnLockType.
				PSWepMoneyLogo.DoAnim(CheckWepUnLockType());
				STWepCost.Text = PublicHolder.Instance.GlobalData.swordHandler.UnlockCost.ToString();
			}else if(PublicHolder.Instance.GlobalData.swordHandler.TypeOfUnlock==UnlockType.ByTitle){
				TrWepLockByMoney.localScale = Vector3.zero;
				TrWepLockByPiece.localScale = Vector3.zero;
				TrWepLockByTitle.localScale = Vector3.one;
				STWepTitleRequire.Text="[ " + PublicHolder.Instance.GlobalData.strTitleName[(int)PublicHolder.Instance.GlobalData.swordHandler.UnlockCost] +" ]";
				// Viewing the badged title sword clears the saved "new" flag and hides both the
				// carousel badge and the menu badge.
				if(CSDataTool.Instance.GetString("SwordNewState", "0", true)=="1"){
					if(iTitleSwordIdx==(int)PublicHolder.Instance.GlobalData.swordHandler.Name){
						iTween.ScaleTo(TrNewLogo.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.spring));
						CSDataTool.Instance.SetString("SwordNewState", "0", true);
						CSBtnManager.singleBtnManager.TrMenuNewLogo[(int)CSBtnManager.MenuBtnItemNumber.Weapon].localScale = Vector3.zero;
					}
				}
			}
			
		}else{
			TrQiangHua.localScale = Vector3.one;
			TrWepLockByMoney.localScale = Vector3.zero;
			TrWepLockByPiece.localScale = Vector3.zero;
			TrWepLockByTitle.localScale = Vector3.zero;
			
			TrWepBuyDis.localScale = Vector3.zero;
			TrWepBuyNor.localScale = Vector3.zero;
			
			UpdateWepLvView();
			// Only the equipped sword gets the upgrade or max-level controls; any other unlocked
			// sword gets the equip button.
			if((int)PublicHolder.Instance.GlobalData.ninjaInUse.SwordName==pos){
				TrWepMinLvGreen.localScale = Vector3.zero;
				TrWepMinLvRed.localScale = Vector3.zero;
				if(PublicHolder.Instance.GlobalData.swordHandler.IsMaxLevel){
					TrWepMax.localScale = Vector3.one;
					TrWepEquip.localScale = Vector3.zero;
					TrWepUpgrade.localScale = Vector3.zero;
				}else{
					TrWepMax.localScale = Vector3.zero;
					TrWepEquip.localScale = Vector3.zero;
					TrWepUpgrade.localScale = Vector3.one;
				}	
			}else{
				
				TrWepMax.localScale = Vector3.zero;
				TrWepEquip.localScale = Vector3.one;
				TrWepBuyDis.localScale = Vector3.one;
				TrWepUpgrade.localScale = Vector3.zero;
				CheckWepMinLvColor();
			}
		}
		CheckSpecialWepon();
	}
	
	private void CheckSpecialWepon(){
		// The special marker shows only while GuangJian is both the current sword and locked.
		if(PublicHolder.Instance.GlobalData.swordHandler.Name==SwordName.GuangJian && PublicHolder.Instance.GlobalData.swordHandler.IsLocked){
			TrSpecialWeapon.localScale = Vector3.one;
		}else{
			TrSpecialWeapon.localScale = Vector3.zero;
		}
	}
	
	//强化武器
	private void ClickUpgradWepon(){
		// Waits for the carousel to stop, so the centred item is the one that gets upgraded.
		if(isTreasureMove || isSpeedUp || isSpeedDown){
			Invoke("ClickUpgradWepon", 0.1f);
			return;
		}
		for(int i=0;i<ListSelectItems.Count;i++){
			if(ListSelectItems[i].transform.localScale.x >= (1+flEnlargeFactor*0.5f)){
				iListPos = i;
				break;
			}
		}
		
		PublicHolder.Instance.GlobalData.swordHandler.HandleSword((SwordName)ListIntItems[iListPos]);
		print(PublicHolder.Instance.GlobalData.swordHandler.Name.ToString() + iListPos.ToString());
		// At max level nothing happens apart from the log line.
		if(PublicHolder.Instance.GlobalData.swordHandler.IsMaxLevel){
			print("shake max level");
		}else{
			//扣除相应铁锤和金币
			UpgradeWeapon();
		}
	}

	int iWeapon=-1;
	/// <summary>
	/// CheckWeaponPos also snaps to and redisplays the centred item; a -1 result means motion is
	/// still going, so this retries in 0.1 s.
	/// </summary>
	public void UpgradeWeapon(){
		iWeapon = CheckWeaponPos();
		if(iWeapon==-1){
			Invoke("UpgradeWeapon", 0.1f); return;
		}
		PublicHolder.Instance.GlobalData.swordHandler.HandleSword((SwordName)iWeapon);
		// Result 0 means upgraded, 1 too few coins, 2 too few hammers; any other value does
		// nothing here.
		int res = PublicHolder.Instance.GlobalData.swordHandler.UpgradeSword();
		if(res == 0){   //满足强化条件时直接show
			OnUpgradeWeapon();
		}else if(res == 1){  //金币不足
			iLackMoneyHint = 1;
			SyncWeaponInfo();
		}else if(res == 2){  // 铁锤不足
			iLackMoneyHint = 2;
			SyncWeaponInfo();
		}
	}

	public void OnUpgradeWeapon(){
		// Counted for the equipped sword, since ShowWeapon shows the upgrade button only when the
		// displayed sword is equipped.
		AddWeaponOperation((int)PublicHolder.Instance.GlobalData.ninjaInUse.SwordName);
		CSReceiveRewardDialog.Instance.ShowReceivedWord("成功升级 " + StrWeaponName[(int)PublicHolder.Instance.GlobalData.swordHandler.Name] + " 至 " + PublicHolder.Instance.GlobalData.swordHandler.Level + " 级", 2f);
		CSAudioControl.singleAudio.PlayAu_UpgradeWep();	
		//武器强化成功特效
		Vector3 curshowpos = TrShowPos.position;
		// Destroying the previous effect keeps at most one effect alive when upgrades come
		// quickly.
		if(upEffect != null)
		{
			Destroy(upEffect);
		}
		upEffect = (GameObject)Instantiate(ObjUpEffect_Weapon, curshowpos + new Vector3(18, 50, -50), Quaternion.identity);
		upEffect.transform.parent = Camera.mainCamera.transform;
		
		UpdateWepLvView();	
		theSelectWep = TrWeapons[(int)PublicHolder.Instance.GlobalData.swordHandler.Name];

		// The model's red channel pulses toward 1 every 1.5 s; after 5 s StopChangeWeaponColor
		// tweens it back to 0.5.
		iTween.Stop(theSelectWep.gameObject);
		Invoke("StopChangeWeaponColor", 5);
		iTween.ColorTo(theSelectWep.gameObject, iTween.Hash("r", 1, "time", 1.5f, "looptype", iTween.LoopType.pingPong));
	}
	private GameObject upEffect;
	private void StopChangeWeaponColor()
	{
		iTween.Stop(theSelectWep.gameObject);
		iTween.ColorTo(theSelectWep.gameObject, iTween.Hash("r", 0.5f, "time", 1f));
		CancelInvoke("StopChangeWeaponColor");
	}
	private void WeaponToNormalColor()
	{
		theSelectWep.renderer.material.color = new Color(0.5f,0.5f,0.5f,1f);
	}
	
	public void PlayEquipWeaponAnim(){
		CSNinja.singleNinja.NinjaAnim.CrossFade("attack1");
		CSAudioControl.singleAudio.PlayAu_ChangeWeapon();
	}
	
	/// <summary>
	/// Animation frame for the cost icon: 1 for jade, 0 for anything else.
	/// </summary>
	private int CheckWepUnLockType(){
		if(PublicHolder.Instance.GlobalData.swordHandler.TypeOfUnlock==UnlockType.ByJade){
			return 1;
		}else{
			return 0;
			
		}
	}
	
	/// <summary>
	/// Locked title swords show a disabled buy button and no level. Otherwise the required level
	/// shows red with a disabled button when the ninja is below it, and green with an enabled
	/// button when it is not.
	/// </summary>
	private void CheckWepMinLvColor(){
		if(PublicHolder.Instance.GlobalData.swordHandler.IsLocked && PublicHolder.Instance.GlobalData.swordHandler.TypeOfUnlock==UnlockType.ByTitle){
			TrWepMinLvRed.localScale = Vector3.zero;
			TrWepMinLvGreen.localScale = Vector3.zero;
			TrWepBuyDis.localScale = Vector3.one;
			TrWepBuyNor.localScale = Vector3.zero;
		}else{
			if(PublicHolder.Instance.GlobalData.swordHandler.MinLevelToUse > PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel ){
				TrWepBuyDis.localScale = Vector3.one;
				TrWepBuyNor.localScale = Vector3.zero;
				TrWepMinLvRed.localScale = Vector3.one;
				TrWepMinLvGreen.localScale = Vector3.zero;
				STWepMinLvRed.Text = PublicHolder.Instance.GlobalData.swordHandler.MinLevelToUse.ToString();
			}else{
				TrWepBuyDis.localScale = Vector3.zero;
				TrWepBuyNor.localScale = Vector3.one;
				TrWepMinLvGreen.localScale = Vector3.one;
				TrWepMinLvRed.localScale = Vector3.zero;
				STWepMinLvGreen.Text = PublicHolder.Instance.GlobalData.swordHandler.MinLevelToUse.ToString();
			}
		}
	}
	
	/// <summary>
	/// Row labels for the detail panel; index 5 is the count suffix used for FanZunJian and
	/// fireball rows.
	/// </summary>
	string[] StrWepDes = { "分数加成:",  "分数加成:",  "持续时间:", "火球个数:", "法轮个数:", "个" };

	/// <summary>
	/// Toggles the fourth detail row, which is filled in only for LieYanDao.
	/// </summary>
	private void ChangeWepLastState(bool _state = false)
	{
		STWepDes[3].transform.gameObject.SetActive(_state);
		STWepCur[3].transform.gameObject.SetActive(_state);
		STWepNext[3].transform.gameObject.SetActive(_state);
		STWepArrowLast.transform.gameObject.SetActive(_state);
	}

	private void ShowWepLine3(string _stradd)
	{
		// Skill time is shown with one decimal; FanZunJian's value is a count, cast to int, so 3.9
		// shows as 3.
		if(PublicHolder.Instance.GlobalData.swordHandler.Name != SwordName.FanZunJian)
		{
			STWepCur[2].Text = PublicHolder.Instance.GlobalData.swordHandler.GetWeaponSkillTime().ToString("n1") + _stradd;
			STWepNext[2].Text = PublicHolder.Instance.GlobalData.swordHandler.GetWeaponNextSkillTime().ToString("n1") + _stradd;
		}
		else
		{
			STWepCur[2].Text = ((int)PublicHolder.Instance.GlobalData.swordHandler.GetWeaponSkillTime()).ToString() + _stradd;
			STWepNext[2].Text = ((int)PublicHolder.Instance.GlobalData.swordHandler.GetWeaponNextSkillTime()).ToString() + _stradd;
		}
	}
	
	/// <summary>
	/// Sets the labels of rows 1 and 2 from StrWepDes, fills row 2's values, and shows or hides row
	/// 3.
	/// </summary>
	private void UpdateWepSkillDetail(int _des1, int _des2, string _suffix, bool _state)
	{
		STWepDes[1].Text = StrWepDes[_des1];
		STWepDes[2].Text = StrWepDes[_des2];
		ShowWepLine3(_suffix);
		ChangeWepLastState(_state);
	}
	/// <summary>
	/// Reads whatever sword swordHandler currently points at, so the caller must call HandleSword
	/// first. It also decides whether the upgrade button animates.
	/// </summary>
	public void UpdateWepLvView()
	{
		if(PublicHolder.Instance.GlobalData.swordHandler.Name != SwordName.FanZunJian)
		{
			ST_WepSkill.Text = StrChinese_WepSkill[(int)PublicHolder.Instance.GlobalData.swordHandler.Name] + 
				"( "+ PublicHolder.Instance.GlobalData.swordHandler.GetWeaponSkillTime().ToString("n1")+"s )";
		}
		else
		{
			ST_WepSkill.Text= StrChinese_WepSkill[(int)PublicHolder.Instance.GlobalData.swordHandler.Name] + 
				"( "+ PublicHolder.Instance.GlobalData.swordHandler.GetWeaponSkillTime().ToString("n0")+StrWepDes[5] + ")";
		}
		
		STWepCurLv.Text = PublicHolder.Instance.GlobalData.swordHandler.Level.ToString();
		// The second level field shows the sword's maximum level, not the next level.
		STWepNextLv.Text = PublicHolder.Instance.GlobalData.swordHandler.MaxLevel.ToString();
		
		STWepCur[0].Text = PublicHolder.Instance.GlobalData.swordHandler.GetSpeicalKillRate().ToString("n0")+"%";
		STWepNext[0].Text = PublicHolder.Instance.GlobalData.swordHandler.GetSpeicalNextKillRate().ToString("n0")+"%";
		
		STWepCur[1].Text = PublicHolder.Instance.GlobalData.swordHandler.GetScoreAdd().ToString("n0")+"%";
		STWepNext[1].Text = PublicHolder.Instance.GlobalData.swordHandler.GetNextScoreAdd().ToString("n0")+"%";
		// Most swords use the score label and a seconds suffix; JinLingJian and IPHONE20 use label
		// 1, FanZunJian uses the count label and suffix, and LieYanDao adds a fireball-count row.
		switch(PublicHolder.Instance.GlobalData.swordHandler.Name)
		{
		case SwordName.Default:  
			UpdateWepSkillDetail(0,2,"s", false);
			break;
		case SwordName.JinLingJian:
			UpdateWepSkillDetail(1,2,"s", false);
			break;
		case SwordName.GuangJian:
			UpdateWepSkillDetail(0,2,"s", false);
			break;
		case SwordName.LongHaoBi:
			UpdateWepSkillDetail(0,2,"s", false);
			break;
		case SwordName.IPHONE20:
			UpdateWepSkillDetail(1,2,"s", false);
			break;
		case SwordName.LieYanDao:
			UpdateWepSkillDetail(0,2,"s", true);
			
			STWepDes[3].Text = StrWepDes[3];
			STWepCur[3].Text = CSNinja.singleNinja.GetFireNum(PublicHolder.Instance.GlobalData.swordHandler.GetWeaponSkillTime())+StrWepDes[5];
			STWepNext[3].Text = CSNinja.singleNinja.GetFireNum(PublicHolder.Instance.GlobalData.swordHandler.GetWeaponNextSkillTime())+StrWepDes[5];
			break;
		case SwordName.YiLeiJian:
			UpdateWepSkillDetail(0,2,"s", false);
			break;
		case SwordName.FanZunJian:
			UpdateWepSkillDetail(0,4,StrWepDes[5], false);
			break;
		case SwordName.MoYanDao:
			UpdateWepSkillDetail(0,2,"s", false);
			break;
		case SwordName.HeiFengJian:
			UpdateWepSkillDetail(0,2,"s", false);
			break;
		case SwordName.ShenLongJian:
			UpdateWepSkillDetail(0,2,"s", false);
			break;
		default:
			break;
		}
		
		// Upgrading counts as possible only below max level with enough coins and enough hammers;
		// this flag drives the spinning button.
		bool bCanUpgrade = true;
		if(PublicHolder.Instance.GlobalData.swordHandler.IsMaxLevel){
			TrWepMaxHide.localScale = Vector3.zero;
			TrWepMax.transform.localScale = Vector3.one;
			TrWepUpgrade.localScale = Vector3.zero;
			bCanUpgrade = false;
		}else{
			TrWepMaxHide.localScale = Vector3.one;
			TrWepMax.transform.localScale = Vector3.zero;
			TrWepUpgrade.localScale = Vector3.one;
			//比较升级所需T金币和铁锤是否足够，由此决定铁锤图标及上下升级按钮的显示状态
			CSGlobalData.SwordUpgradeCost ticost = PublicHolder.Instance.GlobalData.swordHandler.GetSwordUpgradeCost();
			// With no hammer cost the hammer group is hidden and the coin group moves 25 units
			// left to fill the gap.
			if(ticost.HammerCost <= 0){
				TrRight.localPosition = new Vector3(-25, 0, 0);
				TrLeft.localScale = Vector3.zero;
			}else{
				TrRight.localPosition = Vector3.zero;
				TrLeft.localScale = Vector3.one;
			}
			
			ulong coincurrent = PublicHolder.Instance.GlobalData.Bank.Coins;
			STTotalCoin.Text = ticost.CoinCost.ToString();
			// PSWepUpHint[1] is the coin hint and [0] the hammer hint; frame 0 means enough and
			// frame 1 means short.
			if(coincurrent>= (ulong)ticost.CoinCost){
				PSWepUpHint[1].DoAnim(0);
				STTotalCoin.FontColor = Color.white;
			}else{
				bCanUpgrade = false;
				STTotalCoin.FontColor = Color.red;
				PSWepUpHint[1].DoAnim(1);
			}
			
			uint hammerneed = (uint)ticost.HammerCost;
			uint hammercurrent = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Hammer);
			STHammerNeed.Text = "/" + hammerneed.ToString();
			STHammerCurrent.Text = hammercurrent.ToString();
			if(hammercurrent>=hammerneed){
				PSWepUpHint[0].DoAnim(0);
				STHammerCurrent.FontColor = Color.white;
			}else{
				bCanUpgrade = false;
				STHammerCurrent.FontColor = Color.red;
				PSWepUpHint[0].DoAnim(1);
			}
		}
		
		//旋转⬆️⬆️
		if(bCanUpgrade){
			TrWepUpgradeBtn.animation.Play();
		}else{
			TrWepUpgradeBtn.animation.Stop();
		}
	}
	
	private void ClickWeaBackToShop()
	{
		// Unsent unlocks or upgrades go to the server first; the reply path then continues into
		// CheckIfSameWeaponOut(false).
		if(IsWeaponOperated()){
			SyncWeaponInfo();
		}else{
			CheckIfSameWeaponOut(true);
		}
	}
	
	/// <summary>
	/// Closes at once if the equipped sword is unchanged. Otherwise it confirms the connection (or
	/// reconnects and waits for NetStatusChangedEvent) and then sends ChangeSword.
	/// </summary>
	private void CheckIfSameWeaponOut(bool isHeartBeatRequired = true) 
	{
		if(preWeapon != (byte)PublicHolder.Instance.GlobalData.ninjaInUse.SwordName)
		{
			if(isHeartBeatRequired && !PublicHolder.Instance.GlobalData.client.HeartBeat()){
				// Unsubscribing before subscribing keeps the handler attached only once across
				// repeated taps.
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickWeaBackToShop;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickWeaBackToShop;
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				PublicHolder.Instance.GlobalData.EnableServer(false);
			}else{
				OnClickWeaBackToShop(true);
			}
		}
		else
		{
			CloseAndExit();
		}
	}
	
	/// <summary>
	/// 点击武器页面左下角返回按钮，联网修改当前主角使用的武器
	/// </summary>
	private void OnClickWeaBackToShop(bool isSuccess){
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickWeaBackToShop;
		if(isSuccess){
			PublicHolder.Instance.NetworkCallback.Callback_ChangeSword_Event -= OnChangeSword;
			PublicHolder.Instance.NetworkCallback.Callback_ChangeSword_Event += OnChangeSword;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.ChangeSword(PublicHolder.Instance.GlobalData.myId, (byte)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName,
				(byte)(PublicHolder.Instance.GlobalData.ninjaInUse.SwordName), true);
		}
	}
	
	/// <summary>
	/// A first cell of "0" means the change was accepted, and the third cell carries the sword
	/// number to equip. Any successful reply with rows closes the screen; a failed one leaves it
	/// open.
	/// </summary>
	private void OnChangeSword(bool isSuccess, DataFormat.Table tab){
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_ChangeSword_Event   -= OnChangeSword;
		if(isSuccess && tab!=null && tab.Value.Count>0){
			if(tab.Value[0][0].Trim().Equals("0")){
				byte tempSwordName = 0;
				if( byte.TryParse(tab.Value[0][2], out tempSwordName)){
					PublicHolder.Instance.GlobalData.ninjaInUse.ChangeSword((SwordName)tempSwordName);
				}
			}
			CloseAndExit();
		}
	}
	
	private void CloseAndExit()
	{
		
		CSBtnManager.singleBtnManager.ChangeAllMenuItemsState(true);
		if(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName==NinjaName.monkey){
			CSNinja.singleNinja.HideCloud();
		}
		//同步竞技场数据
		{
		    CSGlobalData.CompetitionProperty cp = 
				PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition.Find((CSGlobalData.CompetitionProperty obj) =>{
					if(obj==null){
						return false;
					}
					return obj.id==PublicHolder.Instance.GlobalData.myId;
				});
			if(cp!=null){
				cp.sword = PublicHolder.Instance.GlobalData.ninjaInUse.SwordName;
				cp.SwordLevel = PublicHolder.Instance.GlobalData.ninjaInUse.SwordLevel;
			}
		}
		//同步好友数据
		{
		    CSGlobalData.FriendProperty fp =
				PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Find((CSGlobalData.FriendProperty obj) =>{
					if(obj==null){
						return false;
					}
					return obj.id==PublicHolder.Instance.GlobalData.myId;
				});
			if(fp!=null){
				fp.sword = PublicHolder.Instance.GlobalData.ninjaInUse.SwordName;
				fp.SwordLevel = PublicHolder.Instance.GlobalData.ninjaInUse.SwordLevel;
			}
		}
		CSNinja.singleNinja.PlayAtMenuAnim();
		CSNinja.singleNinja.UpdateMenu1View();
		// Cancels pending Invoke retries and colour resets before the object is destroyed.
		CancelInvoke();
		CSNinja.singleNinja.PSWeapon.DoAnim((int)PublicHolder.Instance.GlobalData.ninjaInUse.SwordName);
		Destroy(this.gameObject);
	}
	#region 武器的购买、升级操作同忍者类似
	private void AddWeaponOperation(int _index)
	{
		// Indexed by sword number; the byte counter wraps after 255 operations on one sword.
		mWeaponOperation[_index]++;
	}

	private void ClearWeaponOperation()
	{
		for(int i=0;i<mWeaponOperation.Length;i++){
			mWeaponOperation[i] = 0;
		}
	}

	public bool IsWeaponOperated()
	{
		for(int i=0;i<mWeaponOperation.Length;i++){
			if(mWeaponOperation[i] > 0){
				return true;
			}
		}
		return false;
	}

	//买装备前刷信息
	private void SyncWeaponInfo()
	{
		// With unsent operations the server must settle them first; OnOperateSword then opens the
		// dialog chosen by iLackMoneyHint. Otherwise the dialog opens at once.
		if(IsWeaponOperated()){
			SyncWeaponInfoFromServer(false, null);
		}else{
			ShowBuyMoneyDialog();
		}
	}
	
	
	private bool mIsShowBuyDialogByOthers=false;
	private System.Action mShowDialogAction=null;
	/// <summary>
	/// When isShowBuyDialogByOthers is true, a successful sync runs mCallback instead of this
	/// screen's own dialog or exit.
	/// </summary>
	public void SyncWeaponInfoFromServer(bool isShowBuyDialogByOthers, System.Action mCallback)
	{
		print("SyncWeaponInfoFromServer");
		mIsShowBuyDialogByOthers = isShowBuyDialogByOthers;
		mShowDialogAction = mCallback;
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat()){
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnSyncWeaponInfoFromServer;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnSyncWeaponInfoFromServer;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}else{
			OnSyncWeaponInfoFromServer(true);
		}
	}
	
	private void OnSyncWeaponInfoFromServer(bool isSuccess){
		print("OnSyncWeaponInfoFromServer" + isSuccess);
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnSyncWeaponInfoFromServer;
		// A failed reconnect drops the pending dialog request, but the operation counters are kept
		// for a later sync.
		if(isSuccess){
			PublicHolder.Instance.NetworkCallback.Callback_OperateSword_Event -= OnOperateSword;
			PublicHolder.Instance.NetworkCallback.Callback_OperateSword_Event += OnOperateSword;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.OperateSword(PublicHolder.Instance.GlobalData.myId, mWeaponOperation[0],mWeaponOperation[1],mWeaponOperation[2],mWeaponOperation[3],
				mWeaponOperation[4],mWeaponOperation[5],mWeaponOperation[6], mWeaponOperation[7],mWeaponOperation[8],mWeaponOperation[9],mWeaponOperation[10], true);
		}else{
			iLackMoneyHint = -1;
		}
	}
	
	/// <summary>
	/// Row 0 holds the result code, coin/jade values, hammer count, title, extra title state, then
	/// one state per sword from cell 6. The server values replace local ones, and the counters are
	/// cleared so the same operations aren't sent again.
	/// </summary>
	private void OnOperateSword(bool isSuccess, DataFormat.Table tab){
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_OperateSword_Event  -= OnOperateSword;
		if(isSuccess && tab!=null && tab.Value.Count>0){
			ClearWeaponOperation();
			string tepString = string.Empty;
			for(int i=0;i<tab.FieldCount;i++){
				tepString += (tab.Value[0][i] + " | ");
			}
			Debug.LogWarning(tepString);
			print("tab value 0 is " + tab.Value[0][0]);
			int res = 0;
			// A result that can't be parsed becomes -4, which falls to the default branch.
			if( !int.TryParse(tab.Value[0][0], out res)){
				res = -4;
			}
			print("before res is " + res);
			CSGlobalData tempGlobalData = PublicHolder.Instance.GlobalData;
			// Cells 2 and 1 are passed to Bank.Reset in that order.
			tempGlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1],true);
			tempGlobalData.Treasure.Reset(TreasureName.Hammer, tab.Value[0][3]);
			uint title=0;
			if( !uint.TryParse(tab.Value[0][4], out title)){
				title = 0;
			}
			byte extrastate=0;
			if( !byte.TryParse(tab.Value[0][5], out extrastate)){
				extrastate = 0;
			}
			tempGlobalData.Title.CoverTitleSystem(title, extrastate);
			
			for(int i=0;i<tempGlobalData.SwordKind;i++){
				int state=0;
				// A sword whose state cell doesn't parse keeps its local state.
				if( int.TryParse(tab.Value[0][6+i], out state)){
					tempGlobalData.SwordList[i].Reset((byte)state);
				}
			}
			print(" res is " + res);
			switch(res){
			// -1 and -2 are rejected title unlocks: the ninja goes back to the default sword and
			// sword 3 or 6 is shown again. -3 is a resource shortage and keeps the current sword.
			case -1:
				CSReceiveRewardDialog.Instance.ShowReceivedWord("数据异常：义雷剑需要称号【真·中忍】才能解锁，状态已回退，请重试！", 2f);
				PublicHolder.Instance.GlobalData.ninjaInUse.ChangeSword(SwordName.Default);
				CheckWeaponLockState();
				ShowWeapon(3);
				iLackMoneyHint = -1;
				break;
			case -2:
				CSReceiveRewardDialog.Instance.ShowReceivedWord("数据异常：梵尊剑需要称号【真·上忍】才能解锁，状态已回退，请重试！", 2f);
				PublicHolder.Instance.GlobalData.ninjaInUse.ChangeSword(SwordName.Default);
				CheckWeaponLockState();
				ShowWeapon(6);
				iLackMoneyHint = -1;
				break;
			case -3:
				CSReceiveRewardDialog.Instance.ShowReceivedWord("数据异常：忍币/铁锤不足，状态已回退，请重试！", 2f);
				CheckWeaponLockState();
				ShowWeapon((int)PublicHolder.Instance.GlobalData.ninjaInUse.SwordName);
				iLackMoneyHint = -1;
				break;
			default:
				// A callback takes priority, then a pending purchase dialog, and otherwise the
				// exit path without a second heartbeat.
				if(mIsShowBuyDialogByOthers){
					if(mShowDialogAction != null){
						try{
							mShowDialogAction();
						}catch(System.Exception e){
							// Exceptions from the callback are only logged, so the reply handling
							// still completes.
							Debug.Log("[OnOperateNinja]:" + e.Message);
						}
					}
				}else if(iLackMoneyHint>=0){
					ShowBuyMoneyDialog();
				}else{
					CheckIfSameWeaponOut(false);
				}
				break;
			}
		}else{
			iLackMoneyHint = -1;
		}
	}
	
	private void ShowBuyMoneyDialog()
	{
		// Hints 0 and 1 both open the currency shop with that tab index; 2 opens hammer material
		// purchase for the current sword.
		switch(iLackMoneyHint){
		case 0:
		{
			CSBtnManager.singleBtnManager.ShowBuyCoin(0);
			break;
		}
		case 1:
		{
			CSBtnManager.singleBtnManager.ShowBuyCoin(1);
			break;
		}
		case 2:
		{
			CSBtnManager.singleBtnManager.ShowBuyMaterial("Weapon", (int)PublicHolder.Instance.GlobalData.swordHandler.Name);
			break;
		}
		default:
			break;
		}
		iLackMoneyHint = -1;
	}
	#endregion
}
