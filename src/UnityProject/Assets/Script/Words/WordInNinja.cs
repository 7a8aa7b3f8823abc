/*
 * Holds the game's user-facing Chinese text as public string arrays, one per screen or feature,
 * and fills each array with literal entries when Start runs. Nothing in the class reads, formats
 * or joins the entries; it only assigns them. Because Start overwrites every field with a new
 * array, any values serialized on the component are replaced once it runs, and code that reads a
 * field before then sees the serialized values or null.
 */
using UnityEngine;

public class CSWordsInNinja : MonoBehaviour {

	#region 成员
	/// <summary>
	/// Start assigns ten standalone tip sentences.
	/// </summary>
	public string[] StrTips;		        //游戏技巧
	public string[] StrWordsInLoading;
	public string[] StrWordsInNinja;
	public string[] StrWordsInBtnManager;
	/// <summary>
	/// Kept in step with StrTreasureDes: both hold 20 entries and the same index names and
	/// describes one item, e.g. index 1 is the substitute scroll and its description says it blocks
	/// one hit; the last three are empty in both, so adding an item means adding to both at the
	/// same index.
	/// </summary>
	public string[] StrTreasureName;		//宝物名
	public string[] StrTreasureDes;			//宝物介绍
	public string[] StrWordsInActivityCode;
	public string[] StrWordsInActivityUnit;
	public string[] StrWordsInAddFriend;
	public string[] StrWordsInBuyCoin;
	/// <summary>
	/// StrChinese_CharDes, StrChinese_CharUp and StrCharacterName each hold eight entries in the
	/// same character order, so index 0 is the same character in all three.
	/// </summary>
	public string[] StrChinese_CharDes;
	public string[] StrChinese_CharUp;
	public string[] StrCharacterName;
	public string[] StrChinese;
	public string[] StrWordsInCharacterControl;
	public string[] StrWordsInCharacterWeapon;
	public string[] StrWordsInContinueInfo;
	public string[] StrWordsInContinueNinjaLogic;
	/// <summary>
	/// Four entries, each starting with the literal prefix "tips:".
	/// </summary>
	public string[] sDailyTips;						//每日Tips
	public string[] StrWordsInDailyMission;
	public string[] StrChinese_DragonDes;
	public string[] StrChinese_DragonSkill;
	public string[] StrDraonFeed;
	public string[] StrWordsInDragonControl;
	public string[] StrWordsInFriendWindow;
	public string[] strLevelUpHint;
	public string[] StrWordsInMsgControl;
	public string[] StrWordsInNameNinja;
	public string[] StrWordsInNinjaTitle;
	public string[] StrWordsInRankBonus;
	public string[] StrWordsInSetting;
	public string[] StrWordsInShareLogic;
	public string[] StrWordsInTutorialHint;
	public string[] StrWordsInWeaponGuide;
	public string[] StrWordsInNinjaWarsInterface;
	public string[] StrWordsInPurchasedJadeReward;
	#endregion

	#region 逻辑
	/// <summary>
	/// Each assignment creates a new array, so a reference taken before Start keeps pointing at the
	/// old one; trailing commas inside the initializers add no element.
	/// </summary>
	void Start () 
	{
		#region Tips
		StrTips = new string[]{

			"武器宝库里有很多新鲜出炉的武器等你来体验！",
			"梵尊剑的新技能超酷炫！！根本停不下来！",
			"拥有2名角色后，就可以接力闯关哦！",
			"每天参加【忍界大战】，拿金鱼和银钥匙！",
			"定位忍界大战，和当地的小伙伴一起比赛吧！",
			"武器进阶后的样子好酷炫！！好想要！",
			"白发的神装真的很酷诶，会飞哦！",
			"小黑穿了神装有火焰卷轴，超级酷！谁用谁知道！",
			"升级召唤兽可以增加金币收益和飞行分数加成！",
			"好友信息现在超详细！强势围观高玩装备！",
		};
		#endregion
		
		#region StrWordsInLoading
		// A frozen-account notice followed by two fragments that bracket a time; the spaces at the
		// fragments' edges are part of the stored text.
		StrWordsInLoading = new string[]{
			
			"你的账号已被冻结",
			"于 ",
			" 将被解禁",
		};
		#endregion
		
		#region StrWordsInNinja
		// Twenty entries; indexes 12 to 15 are identical, so each of those positions returns the
		// same hammer name.
		StrWordsInNinja = new string[]{
			
			"组",
			"花费 ",
			" 忍币购买开场冲刺号角成功",
			" 忍币购买替身卷轴成功",
			" 忍币购买雷球成功",
			" 忍币购买火球成功",
			" 忍币购买风球成功",
			" 忍币购买水球成功",
			"升级武器的锤子",
			"解锁凤凰的羽毛",
			"升级召唤兽的羊腿",
			"升级召唤兽的牛奶",
			"强化武器的高级锤",
			"强化武器的高级锤",
			"强化武器的高级锤",
			"强化武器的高级锤",
			"今天您十分努力，奔跑获得的忍币村子已经无法支付了！明天再来赚钱啦！",
			"数据异常！",
			"考试",
			"您的系统时间不对，请检查您设备的系统时间"
		};
		#endregion
		
		#region StrWordsInBtnManager
		// Sixteen entries; index 3 is empty, which keeps the score and crit bonus labels at
		// indexes 4 to 6.
		StrWordsInBtnManager = new string[]{
			
			"数据异常: 特殊武器已被使用!",
			"数据异常: 特殊饭团已被使用!",
			"饭团不足!",
			string.Empty,
			"分数+5%",
			"分数+10%",
			"暴击+20%",
			"饭团数量已达上限，请稍后再买！",
			"每天首次免费，来试试运气吧！",
			"花费 ",
			" 忍币购买彩蛋成功!",
			"任务奖励已过期",
			"任务类型不存在",
			"任务ID不存在",
			"任务奖励已领取",
			"任务数据错误"
		};
		#endregion
		
		#region StrTreasureName
		// Index 8 here has an empty description at the same index in StrTreasureDes.
		StrTreasureName = new string[]{
			"开场冲刺",
			"替身卷轴",
			"疾风之球! ",
			"烈火之球! ",
			"雷盾之球! ",
			"忍币",
			"勾玉",
			"铁锤",
			"任务奖励",
			"冰锥之球",
			"牛奶",
			"火腿",
			"梅子饭团",
			"三文鱼寿司",
			"黄金鱼王寿司",
			"凤凰羽毛",
			"青龙",
			string.Empty,
			string.Empty,
			string.Empty,
		};
		#endregion

		#region StrTreasureDes
		StrTreasureDes = new string[]{
			
			"驾驭你的召唤兽开场冲刺",
			"抵挡一次伤害",
			"发动绝影疾风步 ",
			"召唤炎魂守卫进行攻击",
			"获得雷神之盾进入无敌状态 ",
			"可以用来购买角色和武器",
			"稀有的宝玉",
			"锻造升级你的武器",
			string.Empty,
			"使用可发动冰魄之力勇往直前！",
			"饲养召唤兽的牛奶",
			"召唤兽最喜欢吃的肉",
			"得分加5%",
			"得分加10%",
			"暴击加20%",
			"收集100支解锁新召唤兽！",
			"获得新召唤兽！快去试试吧！",
			string.Empty,
			string.Empty,
			string.Empty,
		};
		#endregion
		
		#region StrWordsInActivityCode
		// Activation-code errors, then fragments that bracket a day count and a monthly-card
		// purchase message.
		StrWordsInActivityCode = new string[]{
			
			"请您输入激活码",
			"激活码无效",
			"激活码无效或已被使用",
			"激活码礼包已过期",
			"您已领取过本批次激活码",
			" 还剩 ",
			" 天未领取",
			" 天,记得明天再来哦！",
			"恭喜你成功购买月卡！",
		};
		#endregion
		
		#region StrWordsInActivityUnit
		// Reward errors and rebate texts, with fragments such as "还有 " and " 天未领取" that bracket a
		// number.
		StrWordsInActivityUnit = new string[]{
			
			"活动奖励不存在!",
			"活动奖励错误!",
			"充值福利活动",
			"恭喜你获得60勾玉返利！还有 ",
			" 天未领取",
			"恭喜你获得60勾玉返利!",
			"领取",
			"今天勾玉返还已领取，还有 ",
			"说明：花费30元购买320勾玉即可参与活动，每天登录可领取60勾玉，持续30天。",
			"充值",
		};
		#endregion
		
		#region StrWordsInAddFriend
		// Eight entries; the last two are fragments that bracket a player ID.
		StrWordsInAddFriend = new string[]{
			
			"ID非法",
			"已经是好友关系",
			"对方己向你发送了请求，请到主界面查看消息",
			"不能添加自己为好友",
			"对方也是易信用户，请前往易信客户端添加其为好友！",
			"添加好友错误",
			"已向ID为 ",
			"  的玩家发出邀请，等待对方确认",
		};
		#endregion in

		#region StrWordsInBuyCoin
		// Three shortage messages, one per currency.
		StrWordsInBuyCoin = new string[]{

			"勾玉不够",
			"忍币不够",
			"饭团不够",
		};
		#endregion

		#region --StrChinese_CharDes
		StrChinese_CharDes = new string[]{

			"忍者村落年轻的新忍，特征是红围巾。",
			"    从异世界掉落到小黑家的鸡圈里，正在寻找回到自己世界的方法。",
			"    小黑的哥哥，目前已经是忍者村落的精英上忍。",
			"    玉狐一族的少女，为了某种目的在忍者学校学习忍术，身手非常轻盈。",
			"    因为贪吃路边的桃子，在取经路上跟师父走散的猴子。",
			"    传说中的地狱忍者，死亡并没有阻挡他追求最强忍术的道路。",
			"    忍者部落年轻的首领，被誉为百年不遇的天才。",
			"    忍者部落年轻的首领，被誉为百年不遇的天才。",
		};
		#endregion

		#region StrChinese_CharUp
		StrChinese_CharUp = new string[]{

			"    小黑体内其实拥有强大的力量，利用火纹石可以激发这些隐藏的能力！",
			"    从异世界掉落到小黑家的鸡圈里，正在寻找回到自己世界的方法。",
			"    小黑的哥哥，目前已经是忍者村落的精英上忍。",
			"    传说只要通过玉狐一族的成年礼考验就可以获得强大的力量，这身附有水神之力的灵衣就是通过考验的奖励。",
			"    因为贪吃路边的桃子，在取经路上跟师父走散的猴子。",
			"    传说中的地狱忍者，死亡并没有阻挡他追求最强忍术的道路。",
			"    有一种远古异兽，传说用它的羽毛做成衣服，可以获得驾驭风的力量。",
			"    忍者部落年轻的首领，被誉为百年不遇的天才。",
		};
		#endregion

		#region StrCharacterName
		StrCharacterName = new string[]{

			"小黑",
			"阿鸡米德",
			"铁甲",
			"小师妹",
			"悟空",
			"死鬼",
			"白发 ",
			"雨血",
		};
		#endregion

		#region StrChinese
		// Ten labels: selected and select, four element powers, and stat and level labels.
		StrChinese = new string[]{

			"己选择",
			"选择",
			"风之力",
			"火之力",
			"雷之力",
			"水之力",
			"收集能量",
			"逃脱速度",
			"下个等级",
			"最高等级",
		};
		#endregion

		#region StrWordsInCharacterControl
		// Twenty entries; indexes 14, 15 and 16 are fragments that bracket a name and a level, and
		// indexes 6 and 7 bracket a required level.
		StrWordsInCharacterControl = new string[]{

			"该角色尚未开放神装",
			"神装已解锁",
			"原材料不足",
			"解锁失败，请稍后再试！",
			"该神装尚未解锁",
			"绑定易信解锁",
			"角色 ",
			" 级可穿戴！",
			"登陆或注册失败，请重试！",
			"阿鸡米德已经解锁！",
			"系统账号信息异常！",
			"信息异常,解锁失败！",
			"对不起，您的金钱不足！",
			"解锁角色失败，请稍后再试！",
			"成功升级 ",
			" 至 ",
			" 级",
			"数据异常：勾玉/忍币不足，状态已回退，请重试！",
			"武器列表错误，请稍后重试！",
			"忍者等级不足",

		};
		#endregion

		#region StrWordsInCharacterWeapon
		// Weapon stat labels, enhance and advance actions, the max-level label and a change
		// failure.
		StrWordsInCharacterWeapon = new string[]{

			"分数加成:",
			"持续时间:",
			"暴击加成:",
			"强化",
			"进阶",
			"已满级",
			"更换武器失败，请稍后重试！",
		};
		#endregion

		#region StrWordsInContinueInfo
		// Repeats several StrWordsInAddFriend messages at other indexes, e.g. the invalid-ID text
		// is index 2 here but index 0 there.
		StrWordsInContinueInfo = new string[]{

			"己向玩家 ",
			" 发送邀请，等待确认！",
			"ID非法",
			"已经是好友关系",
			"对方己向你发送了请求，请到主界面查看消息",
			"不能添加自己为好友",
			"添加好友错误",
		};
		#endregion

		#region StrWordsInContinueNinjaLogic
		// Fragments for chase hints, e.g. "还有 " and " 分就可以打败 " bracket a score and a rival name.
		StrWordsInContinueNinjaLogic = new string[]{
			
			"数据异常",
			"不是好友关系",
			"忍币不足",
			"勾玉不足",
			"还有 ",
			" 分就可以打败 ",
			" 获得第 ",
			" 名！",
			" 分就可以创本周最高分新纪录！",
			" 米就可以召唤出强大的飞龙！",
			"复活马上就能召唤出强大的飞龙！",
			" 分就可以超越 ",
		};
		#endregion

		#region sDailyTips
		sDailyTips = new string[]{
			
			"tips:游戏中暂停可查看游戏距离哦！",
			"tips:可以多加些好友来完成砍杀忍者的任务哦！",
			"tips:合理的使用道具可以更快的完成击杀怪物的任务！",
			"tips:每日任务在当天的24点会刷新哦！",
		};
		#endregion

		#region StrWordsInDailyMission
		StrWordsInDailyMission = new string[]{
			
			"任务完成",
			"任务(",
			"任务奖励已过期",
			"任务奖励已领取",
			"任务数据错误",
		};
		#endregion

		#region StrWordsInDailyMission
		// StrChinese_DragonDes, StrChinese_DragonSkill and StrDraonFeed each hold five entries in
		// the same mount order.
		StrChinese_DragonDes = new string[]{
			
			"    本性凶残，曾是与忍者部落为邻的宿敌，后为忍者首领所驯服，成为忍者们的忠实伙伴。",
			"    栖息于妙语翠林的绿色飞龙，拥有尖锐的利爪。喜欢捕食成年熊猫，导致了熊猫几近灭绝。",
			"    它妈妈觉得它是世界上最可爱的龙宝宝。",
			"    万鸟之王，来往世间布泽光明。传说找齐遗落世间的100根羽毛可以将之召唤出来。",
			"    远古神兽，性格暴戾乖张，极难驯服，传说是某位创世天神的坐骑。",
			
		};
		#endregion

		#region StrChinese_DragonSkill
		// The first two mounts have empty skill text.
		StrChinese_DragonSkill = new string[]{
			string.Empty,
			string.Empty,
			"特殊能力：[飞行时吸取忍币]",
			"特殊能力：[飞行时召唤神圣之火]",
			"特殊能力：[雷电锁链击杀前方所有的怪物]",
			
		};
		#endregion


		#region StrChinese_DragonSkill
		// All five feed entries are identical text.
		StrDraonFeed = new string[]{
			
			"能力：[喂食后可获得大量忍币，还有机会获得额外奖励！]",
			"能力：[喂食后可获得大量忍币，还有机会获得额外奖励！]",
			"能力：[喂食后可获得大量忍币，还有机会获得额外奖励！]",
			"能力：[喂食后可获得大量忍币，还有机会获得额外奖励！]",
			"能力：[喂食后可获得大量忍币，还有机会获得额外奖励！]",
			
		};
		#endregion

		#region StrWordsInDragonControl
		// Twenty-two entries; the treasure-found lines contain the literal token XX, and nothing
		// in Start replaces it.
		StrWordsInDragonControl = new string[]{
			
			"不上场时加成",
			"选择",
			"不存在这样的龙",
			"当前坐骑已不可升级",
			"升级物品种类未知",
			"升级物品数量不足",
			"数据异常，更换失败！",
			"发生未知错误，",
			"正在寻找宝物，请耐心等待！",
			"你的XX在山后头的鸡窝里找到了：",
			"你的XX在神隐之林深处找到了：",
			"你的XX在霸王龙的巢穴里找到了：",
			"你的XX在竹林中熊猫家里找到了：",
			"你的XX在湖边的山洞里找到了：",
			"你的XX在玉狐族的神社里找到了：",
			"你的XX在金城的塔顶找到了：",
			"你的XX在忍者学校的密室里找到了：",
			"寻宝完成！",
			"已成功喂食！",
			"喂食失败！",
			"当前宠物龙未解锁！",
			"喂食次数已达上限!",

		};
		#endregion

		#region StrWordsInFriendWindow
		// Includes a fragment pair that brackets a friend name in the delete confirmation.
		StrWordsInFriendWindow = new string[]{
			
			"强化等级 +",
			"确定删除好友",
			"  吗？",
			"删除好友成功！",
			"谢谢你！此账号已分享过,我们会努力做的更好！",
			
		};
		#endregion

		#region StrWordsInHomeButton
		// Five rank-up hints.
		strLevelUpHint = new string[]{

			"提升忍阶可以获得新[称号]",
			"忍阶升级可以获得更多的分数和忍币！",
			"获得声望的方式可以在“忍阶”界面查看",
			"忍阶等级是和你的账号绑定的哦！",
			"获得声望越多，忍阶升级越快！",

		};
		#endregion

		#region StrWordsInMsgControl
		// Twenty-three entries; indexes 7 and 8 are identical, and several pairs such as "确定添加"
		// and " 为好友吗？" bracket a player name.
		StrWordsInMsgControl = new string[]{

			"确定添加",
			" 为好友吗？",
			"消息已执行，但是礼包不存在!",
			"消息不存在!",
			"消息读取失败！",
			"饭团收取成功！",
			"饭团收取失败，可能已经达到上限！",
			"收取角色使用费成功！",
			"收取角色使用费成功！",
			"获取失败",
			"成功添加",
			" 为好友!",
			"对方已经是你的好友！",
			"对不起，你的好友己达上限",
			"对不起，对方的好友己达上限",
			"添加好友错误",
			"您己取消添加 ",
			" 为好友",
			"获得1个饭团，努力奔跑吧！",
			"获得好友忍阶升级分享的礼物！",
			"获得 ",
			" 个饭团，努力奔跑吧！",
			"商城礼包",
			
		};
		#endregion

		#region StrWordsInNameNinja
		StrWordsInNameNinja = new string[]{

			"您的名字不能为空，请重新取名！",
			"恭喜你，更改名字成功！",
			"对不起，您的名字不合法",
			"对不起，你的勾玉不足！",

		};
		#endregion

		#region StrWordsInNinjaTitle
		// Exam and rank errors.
		StrWordsInNinjaTitle = new string[]{

			"无此考试",
			"忍币不足",
			"勾玉不足",
			"金钱不足",
			"您的忍阶/称号不匹配！",
            
		};
		#endregion

		#region StrWordsInRankBonus
		// Contest titles followed by time-unit labels.
		StrWordsInRankBonus = new string[]{

			"上一轮每日竞赛",
			"每日竞赛",
			"小时",
			"分钟",
			"秒",
			"天",

		};
		#endregion

		#region StrWordsInSetting
		// Thirty-five entries: indexes 0 to 29 alternate question and answer, and indexes 30 to 34
		// are UI labels for version, on, off and two help entries. The first and ninth questions
		// appear twice, with answer variants that differ in where the player is sent for help.
		StrWordsInSetting = new string[]{

			"Q:我购买勾玉不成功，该怎么办？",
			"A:请先确认支付成功后,稍等片刻等待服务器响应；如果服务器长时间未响应，可重新登录查看勾玉是否到账；若此时勾玉仍未到账，请前往官网support.example联系我们的客服。",
			"Q:我购买勾玉不成功，该怎么办？",
			"A:请先确认支付成功后,稍等片刻等待服务器响应；如果服务器长时间未响应，可重新登录查看勾玉是否到账；若此时勾玉仍未到账，请联系我们的客服。",
			"Q:勾玉的作用是什么?",
			"A:勾玉可用于解锁更高级别角色、购买更高级的武器、解锁召唤兽、兑换忍币。",
			"Q:忍币的用途都有哪些呢？",
			"A:忍币用途包括解锁更高级角色、升级角色、购买更高级武器、强化武器、购买彩蛋、购买技能术等。",
			"Q:角色如何升级？",
			"A:在登录游戏界面选择“更换角色”，对已选择的角色可通过忍币进行升级，提升后角色的各技能和属性数值将会得到提升。",
			"Q:如何让我的武器变得更利害？",
			"A:您登录游戏界面选择“更换武器”，对已装备的武器可通过升级物品和忍币进行强化，强化后的武器等级及属性都会得以增强。",
			"Q:怎样可以获得升级物品？",
			"A:通过勾玉购买、购买幸运彩蛋、每日任务奖励、酷跑掉落等途径均有机会获得珍稀的升级物品，为您的忍者提升能力。",
			"Q:我的忍币不够用了，要怎么购买啊？",
			"A:您可以点击忍币数量后面的加号，可通过勾玉兑换忍币。当勾玉不足时可进行充值，先购买勾玉后再兑换忍币。",
			"Q:怎样才能得到更多饭团呢？",
			"A:忍者每跑一次需要消耗一个饭团，饭团消耗完毕则暂时无法游戏。可等待系统在一定时间内做好饭团后继续，也可以通过花费一定费用立即加满。或者通过好友赠送获得饭团。",
			"Q:我在游戏中经常出现闪退怎么办啊？",
			"A:非常抱歉给您游戏带来不好体验。如出现闪退时，建议您关闭游戏进程后重新登录尝试。如经常性登录闪退问题，请您将问题详情、手机型号、手机系统等信息在官方论坛（forum.example进入后选择忍者必须死2）中提交。",
			"Q:我在游戏中经常出现闪退怎么办啊？",
			"A:非常抱歉给您游戏带来不好体验。如出现闪退时，建议您关闭游戏进程后重新登录尝试。如经常性登录闪退问题，请您将问题详情、手机型号、手机系统等信息在客服论坛中提交。",
			"Q:每日竞赛的规则？",
			"每日竞赛每天都会根据你的排名给予你声望奖励，同时榜中的对手每周刷新一次，争取更好的名次吧！。",
			"Q:忍阶有什么用？",
			"A:忍阶是你在忍界中的能力象征，每10阶给予你一个炫酷的称号，同时带来强大的能力。可以从游戏中获得声望以提升忍阶，每日竞赛、任务、试练卡关中都能获得声望。",
			"Q:好友除了给饭团还有什么用？",
			"A:你死亡的时候可以免费用好友的角色（属性也与好友的一样）接力，添加厉害的好友以获得更高的分数吧！",
			"Q:为什么后面这么难？",
			"A:忍阶的世界是残酷的，提升自己的实力才能走的更远！为了我们的青春，向夕阳奔跑吧骚年！！",

			"当前版本:",
			"开",
			"关",
			"游戏论坛",
			"客服中心",

		};
		#endregion

		#region StrWordsInShareLogic
		// Share-text fragments that alternate around a player name in brackets, e.g. index 0 ends
		// with "【 " and index 1 starts with "】".
		StrWordsInShareLogic = new string[]{
			
			"#忍者必须死2# 专注作死20年，穷矮挫也有春天,【 ",
			"】在#忍者必须死#中找到人生新方向，且战且胜，获得炸鸡加啤酒等丰厚奖励！",
			"#忍者必须死2# 在多次被蜘蛛咬死、飞矛插死、大嘴蝠撞晕、并抵制住女神诱惑，【",
			"】终练就作死真本领，顺利通过了忍阶考试，获得\"",
			"\"称号。",
			"#忍者必须死2# 上刀山，下火海，【",
			"】作死技术突破天际，走向人生巅峰。",
			"#忍者必须死2# 人不作死枉少年，【",
			"】在每日花样作死大赛中，成功躲过100只蝙蝠袭击。完美！名次UP ！",
			"#忍者必须死2# 【",
			"】在好友排名中超越【",
			"】，并温柔地捅了他一刀，获得暗算好友的新成就。不服气吗？有种用你小短腿来追我呀~",
		};
		#endregion

		#region StrWordsInTutorialHint
		// Three tutorial status messages, two with a leading space.
		StrWordsInTutorialHint = new string[]{
			
			"您之前已通过此教学",
			" 您己通过该修行",
			" 修行已过时，请到界面查看新的修行任务",
			
		};
		#endregion

		#region StrWordsInWeaponGuide
		// Twenty-one guide lines in the order the weapon tutorial shows them.
		StrWordsInWeaponGuide = new string[]{
			
			"听说你刚刚获得一把【白雪剑】?",
			"那么，我来教你如何使用它~",
			"点击这里更换武器哦！",
			"嗯，让我们来试试刚刚获得的【白雪剑】好了！（OvO）",
			"点击装备，佩戴上这把剑！",
			"（左边人物会有装备动画哦~）",
			"嗯，接下来去强化一下这把剑",
			"强化需要消耗一些武器和锤子",
			"点击刚刚收到的铁锤~",
			"强化可以提升武器能力",
			"材料选好了，点击强化按钮吧~",
			"强化完成！",
			"点击返回按钮~",
			"武器强化至满级就可以进阶了！",
			"进阶后武器外形和能力都会进化哦！",
			"现在去游戏里试试【白雪剑】吧！",
			"点击返回按钮~（好期待OvO）",
			"先来试试经典模式",
			"开始游戏吧",
			"恭喜您成为忍者村的一员",
			"努力奔跑吧！",
		};
		#endregion

		#region StrWordsInNinjaWarsInterface
		// Countdown labels, settlement and region messages, and the closed-hours notice.
		StrWordsInNinjaWarsInterface = new string[]{
			
			"结算还有：",
			"天",
			"小时",
			"分",
			"秒",
			"正在结算 ... ...",
			"全国",
			"地区定位有错误，请重新定位！",
			"位置信息相同，无需重新定位！",
			"忍王还未产生",
			"2-6时不开放忍界大战，请稍后再战！",

		};
		#endregion

		#region StrWordsInNinjaWarsInterface
		// Three errors for the recharge reward.
		StrWordsInPurchasedJadeReward = new string[]{
			
			"勾玉充值记录不存在",
			"奖励已领取",
			"数据错误",
			
		};
		#endregion

	}
	#endregion
}
