// The CSNinja pieces' own missing names (title gates, fan-tuan level, operation mode, menu background codes), written from their callers.
using System;

/// 续命与护盾的称号门槛 (compared with GlobalData.Title.Title, a TitleName).
/// HalfMaster (1st own-ninja continue, money continue) needs no title: the loading tip "拥有2名角色后，就可以接力闯关哦！"
/// (WordInNinja.cs StrTips) offers the relay to anyone with a second ninja. The code names no title for the others;
/// they keep the order the continue code needs (HalfMaster <= Asura <= Thunder, Wanted <= Legend): 2nd continue at 上忍,
/// 3rd at 狂忍, 5 s shield at 真.中忍, 8 s shield at 真.上忍.
public static class FinalTitle
{
	public const TitleName HalfMaster = TitleName.BuRuLiu;
	public const TitleName Wanted = TitleName.ZhongRenZhen;
	public const TitleName Asura = TitleName.ShangRen;
	public const TitleName Legend = TitleName.ShangeRenZhen;
	public const TitleName Thunder = TitleName.KuangRen;
}

/// Title by its number: Code_N is TitleName N (coin bonus x3 from 4, x5 from 9).
public static class TitleCode
{
	public const TitleName Code_4 = (TitleName)4;
	public const TitleName Code_9 = (TitleName)9;
}

/// GlobalData.iFanTuanIndex: 1 = +5% score, 2 = +10% score, 3 = +20% special kill.
public enum FanTuanSkillLevel
{
	Level_1 = 1,
	Level_2 = 2,
	Level_3 = 3,
}

/// GlobalData.iOperationMode: 0 = touch (left/right screen halves, on-screen press feedback).
public enum OperationMode
{
	TouchOp = 0,
}

/// Background picture numbers passed to InitGameBG: "bg12" menu, "bg13" battle menu.
public static class BGPictureCode
{
	public const int Code_12 = 12;
	public const int Code_13 = 13;
}
