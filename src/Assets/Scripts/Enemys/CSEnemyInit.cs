// The run's spawner (CSNinja.csEnemy, CSCloudControl.csInit): it lays out the level that CSNinja.PlayTheGame chose
// (SetGame: a group of CSLevelData, "GroupName@level,level,..."), one level piece after the other ahead of the camera,
// then the horn that calls the dragon; in the sky (CSCloudControl.CloundMove set GlobalData.isDragonGetCoin) the
// dragon's coins, then it lands the dragon (CSCloudControl.DragonFlyDownForNewScene). It keeps the pools of reused
// coins, coin trails, bats and blades.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CSEnemyInit : MonoBehaviour
{
	// pools of objects put back by CSCoin (<= 20), CSCoin_Trail (< 15), CSEnemy_bat (<= 5) and CSEnemy_Blade (<= 5)
	public static Queue<GameObject> qCoins = new Queue<GameObject>();
	public static Queue<GameObject> qCoinTrail = new Queue<GameObject>();
	public static Queue<GameObject> qBat = new Queue<GameObject>();
	public static Queue<GameObject> qBlade = new Queue<GameObject>();

	public Transform TrFixTarget;       // the right edge of the screen: skills only hit enemies left of it
	public Transform TrLastTarget;      // where the next piece begins; it moves with the ground
	public bool isInitPredefine;        // the tutorial's pieces are being laid out
	public float totalPosAdd;           // how far (world units) the level has been laid out

	// the level's objects (prefabs): the kinds a piece of CSLevelData names
	public GameObject p_coin;           // CSCoin, isSingleCoin
	public GameObject p_bigCoin;        // CSCoin, isBigCoin
	public GameObject p_ball;           // CSEnemy_Ball
	public GameObject p_bat;            // CSEnemy_bat
	public GameObject p_blade;          // CSEnemy_Blade
	public GameObject p_dart;           // CSEnemy_dart
	public GameObject p_flyBamboo;      // CSEnemy_flyBamAim
	public GameObject p_bamboo;         // CSBamboo
	public GameObject p_spider;         // CSEnemy_Spider
	public GameObject[] p_items;        // skill balls (CSItemMove, tagged item_fire, item_boost, item_thunder, item_water, item_autoCoin, item_roll, item_bigCoin)
	public GameObject p_upgradeTool;    // CSItem_useful
	public GameObject p_horn;           // CSI_horn
	public GameObject p_hint;           // CSEndObject, a tutorial hint
	public SpriteText STDistance;       // the distance shown while the run is paused

	public float flAheadDis = 600;      // a piece is laid out when its start comes this near the camera
	public float flPieceGap = 150;      // ground between two pieces
	public float flSkyCoinGap = 40;     // between the dragon's coins
	public int iUpgradeToolPiece = 3;   // the piece after which the upgrade tool lies

	private string mGame = string.Empty;
	private readonly List<List<string>> mStages = new List<List<string>>();
	private List<string> mPieces = new List<string>();
	private int iStage;
	private int iPiece;
	private bool isInitEnemy;
	private bool isInitUpgradeTool;
	private bool isHornLaid;
	private bool isSkyCoin;
	private float flSkyEndDistance;

	/// The level to play: the part of a CSLevelData game string before '@' (or a tutorial's game).
	public void SetGame(string _game)
	{
		mGame = _game == null ? string.Empty : _game;
		mStages.Clear();
		iStage = 0;
		if (CSLevelData.Instance == null)
		{
			return;
		}
		for (int i = 0; i < CSLevelData.Instance.GroupCount; i++)
		{
			string group = CSLevelData.Instance.GetGroup(i);
			int iPos = group.IndexOf('@');
			if (iPos <= 0 || group.Substring(0, iPos) != mGame)
			{
				continue;
			}
			// one stretch of pieces for each scene, separated by '|'
			foreach (string stage in group.Substring(iPos + 1).Split('|'))
			{
				List<string> pieces = new List<string>();
				foreach (string idx in stage.Split(','))
				{
					int iLevel;
					if (int.TryParse(idx, out iLevel) && CSLevelData.Instance.GetLevel(iLevel).Length > 0)
					{
						pieces.Add(CSLevelData.Instance.GetLevel(iLevel));
					}
				}
				mStages.Add(pieces);
			}
			break;
		}
	}

	/// Lay out the level from here on (a run's start, a new scene, the dragon's sky).
	public void StartInitEnemy()
	{
		isInitEnemy = true;
		iPiece = 0;
		isHornLaid = false;
		isSkyCoin = PublicHolder.Instance.GlobalData.isDragonGetCoin;
		if (isSkyCoin)
		{
			flSkyEndDistance = CSNinja.singleNinja.flDistance + PublicHolder.Instance.GlobalData.dragonHandler.FlyDistance;
		}
		else
		{
			// the run's first scene lays the first stretch, each scene after the dragon the next
			mPieces = mStages.Count > 0 ? mStages[iStage % mStages.Count] : new List<string>();
			iStage++;
		}
		isInitPredefine = PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial;
		TrLastTarget.position = new Vector3(Camera.mainCamera.transform.position.x + 300, 0, 0);
	}

	public void EndInitEnemy()
	{
		isInitEnemy = false;
	}

	/// One upgrade tool lies in a normal run.
	public void StartInitUpgradeTool()
	{
		isInitUpgradeTool = true;
	}

	/// The run is over: stop laying out everything.
	public void EndInitAllStuff()
	{
		isInitEnemy = false;
		isInitUpgradeTool = false;
		isInitPredefine = false;
		isSkyCoin = false;
		totalPosAdd = 0;
		HideDisMark();
	}

	void Update()
	{
		if (PublicHolder.Instance.GlobalData == null || Camera.mainCamera == null)
		{
			return;
		}
		float camX = Camera.mainCamera.transform.position.x;
		TrFixTarget.position = new Vector3(camX + 240, TrFixTarget.position.y, TrFixTarget.position.z);
		if (PublicHolder.Instance.GlobalData.theGameState != GameState.Gaming)
		{
			return;
		}
		// the ground moves as the objects on it do
		TrLastTarget.position += Vector3.right * CSNinja.adjustDeltaTime * (100 - PublicHolder.Instance.GlobalData.flBaseMoveRate * PublicHolder.Instance.GlobalData.flmoveRate);
		if (!isInitEnemy)
		{
			return;
		}
		if (isSkyCoin)
		{
			UpdateSkyCoin(camX);
			return;
		}
		while (isInitEnemy && TrLastTarget.position.x < camX + flAheadDis)
		{
			LayNextPiece();
		}
	}

	// ---- the ground: the group's pieces, then the horn; a tutorial lays its pieces only

	void LayNextPiece()
	{
		if (mPieces.Count == 0)
		{
			isInitEnemy = false;
			return;
		}
		if (iPiece >= mPieces.Count)
		{
			if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial)
			{
				isInitEnemy = false;
				return;
			}
			if (!isHornLaid)
			{
				isHornLaid = true;
				LayHorn(TrLastTarget.position.x);
				Advance(flPieceGap);
				return;
			}
			iPiece = 0;
		}
		float fLength = LayPiece(mPieces[iPiece], TrLastTarget.position.x);
		iPiece++;
		Advance(fLength + flPieceGap);
		if (isInitUpgradeTool && iPiece == iUpgradeToolPiece && p_upgradeTool != null)
		{
			isInitUpgradeTool = false;
			GameObject tool = (GameObject)Instantiate(p_upgradeTool, new Vector3(TrLastTarget.position.x, 0, 0), Quaternion.identity);
			CSItem_useful useful = tool.GetComponent<CSItem_useful>();
			useful.iToolTag = Random.Range(0, 8);
			Advance(flPieceGap);
		}
	}

	void Advance(float _dis)
	{
		TrLastTarget.position += new Vector3(_dis, 0, 0);
		totalPosAdd += _dis;
	}

	/// A piece "Name@kind x a b,kind x a b,...": each object at x world units from the piece's start. Returns its length.
	float LayPiece(string _piece, float _startX)
	{
		int iPos = _piece.IndexOf('@');
		string[] items = _piece.Substring(iPos + 1).Split(',');
		float fLength = 0;
		int iCoinTag = -1;
		for (int i = 0; i < items.Length; i++)
		{
			string[] words = items[i].Trim().Split(' ');
			if (words.Length < 2)
			{
				continue;
			}
			float x = ToFloat(words[1]);
			float a = words.Length > 2 ? ToFloat(words[2]) : 0;
			float b = words.Length > 3 ? ToFloat(words[3]) : 0;
			fLength = Mathf.Max(fLength, x);
			Vector3 pos = new Vector3(_startX + x, 0, 0);
			switch (words[0])
			{
			case "coin":
			case "bigcoin":
				if (iCoinTag < 0)
				{
					// the coins of one piece make one bonus block (all eaten: CSNinja.CoinBonusReward)
					iCoinTag = PublicHolder.Instance.GlobalData.CoinBonus.BeginBonusBlock();
				}
				InitCoin(pos, a, (int)b, words[0] == "bigcoin", iCoinTag);
				break;
			case "ball":
				CSEnemy_Ball ball = ((GameObject)Instantiate(p_ball, pos, Quaternion.identity)).GetComponent<CSEnemy_Ball>();
				ball.Height = (int)a;
				ball.Scale = (int)b;
				ball.TrNinja = CSNinja.singleNinja.transform;
				ball.TrFallPoint = CSNinja.singleNinja.TrLineChasePoint;
				break;
			case "bat":
				InitBat(pos, a, (int)b);
				break;
			case "blade":
				InitBlade(pos, (int)a, (int)b);
				break;
			case "dart":
				CSEnemy_dart dart = ((GameObject)Instantiate(p_dart, pos, Quaternion.identity)).GetComponent<CSEnemy_dart>();
				dart.iHeight = a;
				break;
			case "flybam":
				CSEnemy_flyBamAim aim = ((GameObject)Instantiate(p_flyBamboo, pos, Quaternion.identity)).GetComponent<CSEnemy_flyBamAim>();
				aim.flFixedY = a;
				aim.TrNinja = CSNinja.singleNinja.transform;
				break;
			case "bamboo":
				CSBamboo bamboo = ((GameObject)Instantiate(p_bamboo, pos, Quaternion.identity)).GetComponent<CSBamboo>();
				bamboo.Direction = (int)a;
				bamboo.Height = (int)b;
				bamboo.TrTarget = CSNinja.singleNinja.transform;
				bamboo.TrFallPoint = CSNinja.singleNinja.TrLineChasePoint;
				break;
			case "spider":
				CSEnemy_Spider spider = ((GameObject)Instantiate(p_spider, pos, Quaternion.identity)).GetComponent<CSEnemy_Spider>();
				spider.Height = (int)a;
				break;
			case "item":
				if ((int)a >= 0 && (int)a < p_items.Length)
				{
					Instantiate(p_items[(int)a], new Vector3(pos.x, b, 0), Quaternion.identity);
				}
				break;
			case "hint":
				CSEndObject hint = ((GameObject)Instantiate(p_hint, pos, Quaternion.identity)).GetComponent<CSEndObject>();
				hint.isTutorialHint = true;
				hint.StrTutorialHint = words[2].Split('/');
				break;
			}
		}
		return fLength;
	}

	void InitCoin(Vector3 _pos, float _height, int _value, bool _isBig, int _tag)
	{
		GameObject obj;
		if (!_isBig && qCoins.Count > 0 && qCoins.Peek() != null)
		{
			obj = qCoins.Dequeue();
			obj.transform.position = _pos;
			obj.SetActive(true);
			obj.GetComponent<CSCoin>().InitialData();
		}
		else
		{
			if (!_isBig && qCoins.Count > 0)
			{
				qCoins.Dequeue();
			}
			obj = (GameObject)Instantiate(_isBig ? p_bigCoin : p_coin, _pos, Quaternion.identity);
		}
		CSCoin coin = obj.GetComponent<CSCoin>();
		coin.Height = _height;
		coin.coinValue = _value;
		coin.iCoinTag = _tag;
	}

	void InitBat(Vector3 _pos, float _height, int _tag)
	{
		GameObject obj = qBat.Count > 0 ? qBat.Dequeue() : null;
		if (obj != null)
		{
			obj.transform.position = _pos;
			obj.SetActive(true);
			obj.GetComponent<CSEnemy_bat>().InitialData();
		}
		else
		{
			obj = (GameObject)Instantiate(p_bat, _pos, Quaternion.identity);
		}
		CSEnemy_bat bat = obj.GetComponent<CSEnemy_bat>();
		bat.Height = _height;
		bat.BatTag = _tag;
	}

	void InitBlade(Vector3 _pos, int _direction, int _height)
	{
		GameObject obj = qBlade.Count > 0 ? qBlade.Dequeue() : null;
		if (obj != null)
		{
			obj.transform.position = _pos;
			obj.SetActive(true);
			obj.GetComponent<CSEnemy_Blade>().InitialData();
		}
		else
		{
			obj = (GameObject)Instantiate(p_blade, _pos, Quaternion.identity);
		}
		CSEnemy_Blade blade = obj.GetComponent<CSEnemy_Blade>();
		blade.Direction = _direction;
		blade.Height = _height;
		blade.TrFallPoint = CSNinja.singleNinja.TrLineChasePoint;
	}

	void LayHorn(float _x)
	{
		if (p_horn == null)
		{
			return;
		}
		GameObject obj = (GameObject)Instantiate(p_horn, new Vector3(_x, 0, 0), Quaternion.identity);
		CSI_horn horn = obj.GetComponent<CSI_horn>();
		horn.TrFollowTarget = TrLastTarget;
		horn.TrNinja = CSNinja.singleNinja.transform;
	}

	// ---- the sky: a row of coins for the dragon, up and down, until the dragon's flight is over

	void UpdateSkyCoin(float _camX)
	{
		if (CSNinja.singleNinja.flDistance >= flSkyEndDistance)
		{
			isInitEnemy = false;
			isSkyCoin = false;
			PublicHolder.Instance.GlobalData.isDragonGetCoin = false;
			CSNinja.singleNinja.ObjCloud.GetComponent<CSCloudControl>().DragonFlyDownForNewScene();
			return;
		}
		int iCoinTag = -1;
		while (TrLastTarget.position.x < _camX + flAheadDis)
		{
			if (iCoinTag < 0)
			{
				iCoinTag = PublicHolder.Instance.GlobalData.CoinBonus.BeginBonusBlock();
			}
			float height = 50 + 40 * Mathf.Sin(totalPosAdd * 0.005f);
			InitCoin(new Vector3(TrLastTarget.position.x, 0, 0), height, 0, false, iCoinTag);
			Advance(flSkyCoinGap);
		}
	}

	/// The enemy the tutorial points at: the nearest one still ahead of the ninja.
	public Transform GetTutorialFocus()
	{
		Transform focus = null;
		float ninjaX = CSNinja.singleNinja.transform.position.x;
		foreach (GameObject enemy in PublicHolder.Instance.GlobalData.AllEnemys)
		{
			if (enemy == null || enemy.transform.position.x < ninjaX || enemy.GetComponent<CSEndObject>() != null)
			{
				continue;
			}
			if (focus == null || enemy.transform.position.x < focus.position.x)
			{
				focus = enemy.transform;
			}
		}
		return focus;
	}

	/// The distance run, shown while the run is paused.
	public void ShowDistance()
	{
		STDistance.Text = ((int)CSNinja.singleNinja.flDistance).ToString() + "m";
		STDistance.gameObject.SetActive(true);
	}

	public void HideDisMark()
	{
		STDistance.gameObject.SetActive(false);
	}

	static float ToFloat(string _s)
	{
		float f;
		return float.TryParse(_s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
	}
}
