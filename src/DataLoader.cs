/*
 * Reads named TSV tables through TSVManager and copies their cells into game data objects reached
 * through the DataManager on the same GameObject: cars and their upgrade levels, steering, fuel,
 * tier maps and goals, achievements, shop items, promo packs, IAP ids and prices, and per-vehicle
 * camera values. LoadEverything fixes the order: LoadCars runs first since later loaders look cars
 * up by id, and LoadShop creates the ShopDataManager that LoadIAPDefinitions fills and
 * LoadIAPPrices reads. Every loader except LoadExtraVehicleVars records its table's content_ver
 * from row 0 with SetFileVersion.
 */
using System;
using System.Collections.Generic;
using Data.Utils;
using UnityEngine;
using MIVEFEN.GoogleDriveAccess;
using System.Linq;

/// <summary>
/// Serializable pair of a data file name and its version; ToString prints them as [FileVersion:
/// name -&gt; version].
/// </summary>
[System.Serializable]
public class FileVersion{
  public string fileName;
  public Version version;

  public override string ToString ()
  {
    return string.Format ("[FileVersion: {0} -> {1}]", this.fileName, this.version);
  }
}

public class DataLoader : MonoBehaviour
{
  /// <summary>
  /// Unity does not serialize this field, so it only holds what SetContentVersion put there at
  /// runtime.
  /// </summary>
  [System.NonSerialized]
  public Version version;

  /// <summary>
  /// Looked up with GetComponent on every access, so the DataManager must sit on this same
  /// GameObject.
  /// </summary>
  public DataManager Data {
    get { return GetComponent<DataManager> (); }
  }

  public void SetContentVersion(Version version){
    this.version = version;
  }

  public void LoadCars ()
  {
    // cars_upgrades holds one row per car upgrade level; grouping by car_id gives one list per
    // car, and car-wide columns are read from the first row of that list.
    TSVData data = GetRawData ("cars_upgrades");
    
    CarDataManager carsDatabase = this.Data.carDataManager;

    var groupedRows = DataLoaderUtils.GetGroupedRows (data, r => r ["car_id"]);

    foreach (var keyValue in groupedRows) {
      var firstRow = keyValue.Value [0];
      string carId = keyValue.Key;
      // An existing CarData with the same id is updated in place; otherwise a new GameObject with
      // a CarData is made under the car database's transform.
      var carData = System.Array.Find (carsDatabase.datas, cd => cd.id == carId);
      if (!carData) {
        carData = new GameObject ().AddComponent<CarData> ();
        carData.transform.parent = carsDatabase.transform;
      }
      carData.id = carId;
      carData.order = firstRow ["car_order"].ToInt ();
      carData.displayName = firstRow ["car_name"];
      // For example, id c1 and display name Bolt give the object name c1_Bolt.
      carData.name = carData.id + "_" + carData.displayName;
      // Enum.Parse throws on an unknown car_model, which stops the whole load.
      carData.model = firstRow ["car_model"].ToEnum<CarModel> ();
      carData.basePower = firstRow ["base_power"].ToInt ();
      carData.buyCost = new Price (firstRow ["car_price_soft"].ToInt (), firstRow ["car_price_hard"].ToInt ());
      carData.prefabPath = firstRow ["other_prefab_path"];
      carData.saveKey = firstRow ["other_save_key"];

      // Every row of the group feeds one level of each of the four upgradeable properties;
      // LoadProperty reads the level number from the row's own _lvl column.
      for (int i = 0; i < keyValue.Value.Count; i++) {
        var row = keyValue.Value [i];
        LoadProperty (carData.dtData.maxSpeed, "speed", row);

        LoadProperty (carData.dtData.accelTime, "acc", row);

        LoadProperty (carData.nitroData.maxSpeed, "nitro", row);

        LoadProperty (carData.nitroData.tanks, "tank", row);
      }
    }
    
    // Cars end up ordered by car_order, ascending.
    Array.Sort (carsDatabase.datas, (c1, c2) => c1.order.CompareTo (c2.order));
    
    // The version comes from the first row's content_ver; the values on other rows are not read.
    this.Data.SetFileVersion ("cars_upgrades", data [0] ["content_ver"]);
  }

  public void LoadSteering(){
    TSVData data = GetRawData ("steering");


    CarDataManager carsDatabase = this.Data.carDataManager;

    for (int i = 0; i < data.Count; i++) {
      TSVData.Row row = data[i];
      var carData = carsDatabase.Find (row["car_id"]);
      // Only level 0 is set here, with the sheet value scaled by 100, so a cell of 3 stores 300
      // and an unparsable cell stores 0.
      carData.dtData.revPower.levelValues [0] = row ["rev_power"].ToInt () * 100;
      carData.dtData.brakePower.levelValues [0] = row ["brake_power"].ToInt () * 100;
      carData.dtData.steeringAngle.levelValues [0] = row ["steering_angle"].ToInt () * 100;
      //Steering
      carData.dtData.driftThreshold = row["drift_threshold"].ToFloat();
      carData.dtData.driftMaxSteerFactor = row["drift_max_steer_factor"].ToFloat();
      carData.dtData.driftSpeedReductionFactor = row["drift_braking"].ToFloat();
    }

    TSVData.Row firstRow = data[0];

    // Database-wide steering settings come only from the first row; the same columns on later rows
    // are ignored.
    carsDatabase.defaultGyroLimit = firstRow["steering_gyro_limit_default"].ToFloat ();

    carsDatabase.steeringDampenFactor = firstRow["steering_dampen_factor"].ToFloat ();
    carsDatabase.steeringDampenThreshold = firstRow["steering_dampen_threshold"].ToFloat ();

    this.Data.SetFileVersion("steering", data[0]["content_ver"]);
  }

  public void LoadFuel(){
    TSVData data = GetRawData ("fuel");
    CarDataManager carsDatabase = this.Data.carDataManager;
    var groupedRows = DataLoaderUtils.GetGroupedRows (data, r => r ["car_id"]);

		foreach (var keyValue in groupedRows) {
      string carId = keyValue.Key;
      var carData = System.Array.Find (carsDatabase.datas, cd => cd.id == carId);
      // extraFuelData gets one slot per fuel row of this car, and LoadExtraFuelData stores each
      // row at its fuel_lvl, so fuel_lvl must stay between 0 and the row count minus one.
      System.Array.Resize (ref carData.extraFuelData, keyValue.Value.Count);
      for (int i = 0; i < keyValue.Value.Count; i++) {
        var row = keyValue.Value [i];
        LoadProperty (carData.hitPoints, "fuel", row);
        LoadExtraFuelData (carData.extraFuelData, row);
        // Only the car's last fuel row decides infinite energy: when its fuel_value is inf, the
        // flag is set and the level value at this row's position is overwritten with 100 after
        // LoadProperty has parsed it.
        if (i == keyValue.Value.Count - 1) {
          if (row ["fuel_value"] == "inf") {
            carData.lastUpgradeIsInfiniteEnergy = true;
            carData.hitPoints.levelValues [i] = 100;
          } else {
            carData.lastUpgradeIsInfiniteEnergy = false;
          }
        }
      }
      // The player starts with the level-0 hit points.
      carData.currentHitPointsForPlayer = carData.hitPoints.levelValues [0];
    }
    this.Data.SetFileVersion ("fuel", data [0] ["content_ver"]);
  }

	public void LoadTiers(){
		// Tables tier1 to tier4 fill game modes 0 to 3 of the default chapter.
		LoadTier(0, GetRawData("tier1"));
		LoadTier(1, GetRawData("tier2"));
		LoadTier(2, GetRawData("tier3"));
		LoadTier(3, GetRawData("tier4"));
	}

  void LoadTier (int index, TSVData rawData)
  {
    var chapter = this.Data.chapterDataManager.Default;
    var gm = chapter.gameModes [index];

    // Tier-wide unlock rules come from the first row; every row, the first included, also
    // describes one map.
    TSVData.Row row = rawData [0];
    gm.dataSpeedFactor = row ["data_speed_factor"].ToFloat ();
    gm.levelToUnlock = row ["lvl_to_unlock_tier"].ToInt ();
    // Unlock costs use GetInt, so a missing column reads as 0.
    gm.costToUnlock = new Price (rawData [0].GetInt ("tier_unlock_soft"), rawData [0].GetInt ("tier_unlock_hard"));
    gm.previousCompletionToUnlock = rawData [0] ["percent_to_unlock_tier"].ToInt ();
    gm.purchaseId = row ["tier_unlock_iap_id"];
    
		for (int i = 0; i < rawData.Count; i++) {
      TSVData.Row mapRow = rawData [i];
      // map_id is 1-based, so map_id 1 fills maps[0].
      int mapIndex = mapRow ["map_id"].ToInt () - 1;
      var mapData = gm.maps [mapIndex];
      mapData.raceType = ParseRaceType (mapRow ["race_type"]);

			if (mapRow.ContainsKey ("race_display_name")) {
        mapData.displayName = mapRow ["race_display_name"];
      }
			var rewardSoft = Helper.ParseStringToIntArray (mapRow ["race_reward_soft"], ';');
			var rewardHard = Helper.ParseStringToIntArray (mapRow ["race_reward_hard"], ';');
			var rewardExp = Helper.ParseStringToIntArray (mapRow ["race_reward_exp"], ';');
      // The count of soft rewards sets the number of goal steps; the hard and exp lists and
      // trophyValues are indexed by the same step and need at least that many entries.
      int numSteps = rewardSoft.Length;
      int[] trophyValues = null;
      mapData.goal.steps = new Goal.GoalStep[numSteps];
      // trophyValues holds each step's target: finishing positions 1, 2 and 3 for position races,
      // a single duel win, or per-step checkpoint counts, where an empty or dash cell gives three
      // zeros.
      switch (mapData.raceType) {
        case RaceType.Classic:
        case RaceType.Destruction:
        case RaceType.Elimination:
          mapData.goal.type = GoalType.Position;
          trophyValues = new int[] { 1, 2, 3 };
          break;
        case RaceType.Duel:
          mapData.goal.type = GoalType.DuelWin;
          trophyValues = new int[] { 1 };
          break;
        case RaceType.Checkpoints:
          mapData.goal.type = GoalType.Checkpoints;
          string checkpointTrophyAmount = mapRow ["checkpoint_trophy_amount"];
          trophyValues = string.IsNullOrEmpty(checkpointTrophyAmount) || checkpointTrophyAmount == "-" ? new int[3] : Helper.ParseStringToIntArray (checkpointTrophyAmount, ';');
          break;
      }

      for (int step = 0; step < numSteps; step++) {
        var goalStep = new Goal.GoalStep ();
        goalStep.reward = new Reward (rewardSoft [step], rewardHard [step], rewardExp [step]);
        // Step 0 is gold, step 1 silver, step 2 bronze; any further step gets no trophy.
        goalStep.trophy = GetTrophyByIndex (step);
        goalStep.value = trophyValues [step];

        mapData.goal.steps [step] = goalStep;
      }
      mapData.mapAIData.recommendedPower = mapRow ["recommended_power"].ToInt ();
      mapData.energyCost = mapRow ["energy_cost"].ToInt ();
      mapData.levelToUnlock = mapRow ["lvl_to_unlock"].ToInt ();
      mapData.prevTrophysToUnlock = mapRow ["prev_trophys_to_unlock"].ToInt ();
      // A map needing no earlier trophies starts unlocked.
      mapData.isUnlocked = mapData.prevTrophysToUnlock == 0;
      mapData.costToUnlock = new Price (mapRow.GetInt ("map_unlock_soft"), mapRow.GetInt ("map_unlock_hard"));
      mapData.laps = mapRow ["laps"].ToInt ();
      mapData.bonusSet.goldBonus.amount = mapRow ["gold_bonus"].ToInt ();
      mapData.bonusSet.expBonus.amount = mapRow ["exp_bonus"].ToInt ();
      mapData.bonusSet.nitroBonus.amount = mapRow ["nitro_bonus"].ToInt ();
      mapData.bonusSet.repairBonus.amount = mapRow ["repair_bonus"].ToInt ();

      var aiData = mapData.mapAIData;
      aiData.skill = mapRow ["ai_skill"].ToFloat ();
      aiData.skillModifier = mapRow["ai_skill_modifier"].ToFloat();
      aiData.nitroFactor = mapRow["ai_nitro_factor"].ToFloat();

      string checkpointSetName = mapRow["checkpoint_set"];
      // A dash marks no checkpoint set and is stored as an empty name.
      if(checkpointSetName == "-"){
        checkpointSetName = string.Empty;
      }
      mapData.checkpointsPrefabName = checkpointSetName;

      //Check for checkpoints
      if (mapData.raceType == RaceType.Checkpoints) {
        // Checkpoint maps get a timeout and an empty AI car list.
        mapData.checkpointTimeout = mapRow ["ai_checkpoint_time"].ToInt ();
        aiData.aiCars = new MapAICarData[0];
      } else {
        // Other maps read AI opponents from parallel semicolon lists: entry j of the hp, speed,
        // acc, nitro and tanks lists belongs to car id j, so each list needs at least as many
        // entries as there are car ids.
        var carIds = mapRow ["ai_car_model"].Split (';');
				var hps = Helper.ParseStringToIntArray (mapRow ["ai_hp"], ';');
				var speeds = Helper.ParseStringToIntArray (mapRow ["ai_speed"], ';');
				var accels = Helper.ParseStringToIntArray (mapRow ["ai_acc"], ';');
				var nPowers = Helper.ParseStringToIntArray(mapRow ["ai_nitro"], ';');
				var nTanks = Helper.ParseStringToIntArray(mapRow ["ai_tanks"], ';');
        var aiCars = new List<MapAICarData> ();
        for (int j = 0; j < carIds.Length; j++) {
          var data = new MapAICarData ();
          data.carId = carIds [j];
          var uLevels = new CarUpgradeLevels ();
          uLevels.hp = hps [j];
					uLevels.speed = speeds [j];
					uLevels.accel = accels [j];
					uLevels.nitroPower = nPowers[j];
					uLevels.nitroTanks = nTanks[j];
          data.upgradeLevels = uLevels;
          aiCars.Add (data);
        }
        aiData.aiCars = aiCars.ToArray ();
      }
      // The object name joins the 1-based sibling position and the race type, so the first sibling
      // racing a Duel becomes 1Duel.
      mapData.name = (mapData.transform.GetSiblingIndex () + 1).ToString () + mapData.raceType;
    }
    // For index 2 this records the version under tier3.
    Data.SetFileVersion ("tier" + (index + 1), rawData [0] ["content_ver"]);
  }

  RaceType ParseRaceType (string raceTypeName)
  {
    // The sheet spells the checkpoint type Checkpoint; any unrecognised name falls back to
    // Classic.
    switch (raceTypeName) {
      case "Classic":
        return RaceType.Classic;
      case "Checkpoint":
        return RaceType.Checkpoints;
      case "Elimination":
        return RaceType.Elimination;
      case "Duel":
        return RaceType.Duel;
      case "Destruction":
        return RaceType.Destruction;
      default:
        return RaceType.Classic;
    }
  }

  GoalTrophy GetTrophyByIndex (int index)
  {
    switch (index) {
      case 0:
        return GoalTrophy.Gold;
      case 1:
        return GoalTrophy.Silver;
      case 2:
        return GoalTrophy.Bronze;
      default:
        return GoalTrophy.None;
    }
  }

  public void LoadAchievements ()
  {
    TSVData data = GetRawData ("achievements");
    
    for (int i = 0; i < data.Count; i++) { 
      TSVData.Row row = data [i];
      // An unknown achiev_id throws from Enum.Parse; a known id with no matching achievement
      // object is skipped.
      var achId = row ["achiev_id"].ToEnum<AchievementID> ();
      var achievement = System.Array.Find (Data.achievementManager.achievements, a => a.id == achId);
      if (achievement) {
        achievement.order = row ["achiev_order"].ToInt ();
        achievement.name = row ["achiev_name"];
        achievement.reward = new Reward (row ["achiev_soft"].ToInt (), row ["achiev_hard"].ToInt (), row ["achiev_exp"].ToInt ());
      }
    }
    Data.SetFileVersion ("achievements", data [0] ["content_ver"]);
  }

  public void LoadShop(){
    var data = GetRawData ("shop");
    // The item list is rebuilt from scratch on each call and replaces the previous array.
    var shopItems = new List<ShopData> ();
    for (int i = 0; i < data.Count; i++) {
      TSVData.Row row = data [i];
      var shopData = new ShopData ();
      shopData.id = row ["inap_id"];
      shopData.order = row ["inap_order"].ToInt ();
      shopData.softReward = row ["soft_amount"].ToInt ();
      shopData.hardReward = row ["hard_amount"].ToInt ();
      shopData.disablesAds = row ["no_ads"].ToBool ();
      shopData.isVideo = row ["is_watch_video"].ToBool ();
      shopData.shopHeader = row ["shop_header"];
      shopData.shopLabel = row ["shop_label"];
      // inap_graphic is 1-based, so 1 maps to picture 0 and an empty cell to -1.
      shopData.picIndex = row ["inap_graphic"].ToInt () - 1;
      shopData.displayName = row ["purchase_name"];
      // An item counts as best when either not-enough flag is 1.
      shopData.isBestWhenNotEnoughCurrency = row ["inap_not_enough_soft"].ToBool () || row ["inap_not_enough_hard"].ToBool ();
      shopItems.Add (shopData);
    }

    // Creates the ShopDataManager on first use; LoadIAPDefinitions relies on it existing.
    if (!Data.shopDataManager) {
      GameObject go = new GameObject ("ShopDataManager");
      go.transform.parent = this.Data.transform;
      this.Data.shopDataManager = go.AddComponent<ShopDataManager> ();
    }

    Data.shopDataManager.shopItems = shopItems.ToArray ();
    Data.SetFileVersion ("shop", data [0] ["content_ver"]);
  }

  public void LoadPromoPacks(){
    var promoPackManager = Data.promoPackManager;
    var data = GetRawData ("promo_packs");
    var firstRow = data [0];

    // Two requirement sets come from the first row: slot 0 from the plain columns, slot 1 from the
    // car_pack_ columns.
    promoPackManager.reqs [0].Set(
      firstRow ["min_session"].ToInt (),
      firstRow ["min_games"].ToInt (),
      firstRow ["min_game_balance"].ToInt (),
      firstRow["max_session_ask"].ToInt()
    );

    promoPackManager.reqs [1].Set(
      firstRow ["car_pack_min_session"].ToInt (),
      firstRow ["car_pack_min_games"].ToInt (),
      firstRow ["car_pack_min_game_balance"].ToInt (),
      firstRow ["car_pack_max_session_ask"].ToInt()
    );

    for (int i = 0; i < data.Count; i++) {
      var row = data [i];
      // Rows map to existing pack objects by position, so the packs array needs at least as many
      // entries as the table has rows.
      var packData = promoPackManager.packs [i];
      packData.isStarter = row ["is_starter"].ToBool ();
      packData.id = row ["pack_id"];
      packData.carId = row ["car_id"];
      packData.minimumRace = row ["min_race"].ToInt ();
      packData.cashAmount = row ["cash_amount"].ToInt ();
      packData.vipAmount = row ["hard_amount"].ToInt ();
      packData.durationHours = row ["pack_duration"].ToInt ();
      packData.infiniteEnergy = row ["infinite_energy"].ToBool ();
      packData.iapId = row ["iap_id"];
    }

    Data.SetFileVersion ("promo_packs", data [0] ["content_ver"]);
  }

  public void LoadExtraIAPs(){
    var data = GetRawData ("iap");
    for (int i = 0; i < data.Count; i++) {
      var row = data [i];
      // Each row sets IAP ids and ad flags on one car, looked up by car_id.
      var carData = this.Data.carDataManager.Find (row ["car_id"]);
      carData.purchaseId = row ["car_purchase_iap_id"];
      carData.upgradePurchaseId = row ["car_upgrade_iap_id"];
      carData.disableAdsWhenPurchasedViaIAP = row ["no_ads_car"].ToBool ();
      carData.disableAdsWhenUpgradedViaIAP = row ["no_ads_upgrades"].ToBool ();
    }
    Data.SetFileVersion ("iap", data [0] ["content_ver"]);
  }

  public void LoadIAPDefinitions(){
    var data = GetRawData ("sku");
    List<IAPDefinition> iaps = new List<IAPDefinition>();
    for (int i = 0; i < data.Count; i++) {
      TSVData.Row row = data[i];
      var iap = new IAPDefinition();
      iap.id = row["iap_id"];
      iap.sku = row["sku"];
      // Only the exact value C marks a consumable; every other value, empty included, is
      // non-consumable.
      iap.type = row["consumable"] == "C" ? IAPDefinition.IAPType.Consumable : IAPDefinition.IAPType.NonConsumable;
      iaps.Add(iap);
    }
    Data.shopDataManager.SetCurrentPlatformIAPs (iaps.ToArray ());
    Data.SetFileVersion ("sku", data [0] ["content_ver"]);
  }

  public void LoadIAPPrices(){
    var data = GetRawData ("prices");
    var iaps = Data.shopDataManager.GetCurrentPlatformIAPs ();
    for (int i = 0; i < data.Count; i++) {
      var row = data [i];
      string id = row ["iap_id"];
      // Prices attach to definitions by iap_id, and rows with no matching definition are ignored,
      // so LoadIAPDefinitions must run first.
      var iap = System.Array.Find (iaps, item => item.id == id);
      if (iap != null) {
        iap.referencePrice = row ["iap_price"].ToFloat ();
      }
    }

    Data.SetFileVersion ("prices", data [0] ["content_ver"]);
  }

  public void LoadExtraVehicleVars(){
		var data = GetRawData ("motorcycle_camera_management");
    // This loader records no content version, so it never reads row 0, and an empty table simply
    // loads nothing.
    if (data.Count > 0) {
      for (int i = 0; i < data.Count; i++) {
        var row = data [i];
        string carId = row ["car_id"];
        // Rows without a car_id are skipped.
        if (string.IsNullOrEmpty (carId)) {
          continue;
        }
        // Each row builds a fresh set of body, wheel and two camera value groups; if Find yields
        // no car, the set is dropped.
        var extraVars = new ExtraVehicleVars ();
        extraVars.bodyTiltAngleMax = row ["body_max_angle"].ToFloat ();
        extraVars.bodyTiltTime = row ["xt_body_time_rotation"].ToFloat ();
        extraVars.wheelRotationMax = row ["wheel_max_angle"].ToFloat ();
        extraVars.wheelRotationMaxTime = row["zt_wheel_time_rotation"].ToFloat();
        //FPP
        var fppCameraVars = new ExtraVehicleVars.CameraVars ();
        fppCameraVars.rotationTime = row ["fpp_time"].ToFloat ();
        fppCameraVars.maxRotationAngle = row["fpp_cam_max_angle"].ToFloat();
        fppCameraVars.brakingDelay =row["fpp_braking_time_camera"].ToFloat();
        fppCameraVars.brakingMove = row ["fpp_braking_camera_move"].ToFloat ();
        fppCameraVars.brakingTime = row ["fpp_braking_time"].ToFloat ();
        fppCameraVars.brakingReturnTime = row ["fpp_braking_camera_return"].ToFloat ();
        extraVars.fppCameraVars = fppCameraVars;
        //TPP
        var tppCameraVars = new ExtraVehicleVars.CameraVars ();
        tppCameraVars.rotationTime = row ["tpp_time"].ToFloat ();
        tppCameraVars.maxRotationAngle = row["tpp_cam_max_angle"].ToFloat();
        tppCameraVars.brakingDelay =row["tpp_braking_time_camera"].ToFloat();
        tppCameraVars.brakingMove = row ["tpp_braking_camera_move"].ToFloat ();
        tppCameraVars.brakingTime = row ["tpp_braking_time"].ToFloat ();
        tppCameraVars.brakingReturnTime = row ["tpp_braking_camera_return"].ToFloat ();
        extraVars.tppCameraVars = tppCameraVars;
        var car = Data.carDataManager.Find (carId);
        if (car) {
          car.extraVars = extraVars;
        }
      }
    }
  }

  /// <summary>
  /// Order matters: cars must exist before the steering, fuel and IAP rows look them up, and the
  /// shop manager and IAP definitions must exist before prices are matched.
  /// </summary>
  public void LoadEverything ()
  {
    LoadCars ();
    LoadSteering ();
    LoadFuel ();
    LoadTiers ();
    LoadAchievements ();
    LoadShop ();
    LoadPromoPacks ();
    LoadExtraIAPs ();
    LoadIAPDefinitions ();
    LoadIAPPrices ();
    LoadExtraVehicleVars ();
  }

  TSVData GetRawData (string fileName)
  {
    return TSVManager.Instance.LoadTSV (fileName);
  }

  /// <summary>
  /// Reads six columns named by prefix, which for speed are speed_lvl, speed_upgrade_soft,
  /// speed_upgrade_hard, speed_value, speed_upgrade_time and speed_power_gain, plus optional skip
  /// costs from GetSkipPrice.
  /// </summary>
  void LoadProperty (FloatDataProperty property, string propertyName, TSVData.Row row)
  {
    property.SetupLevel (
      row [propertyName + "_lvl"].ToInt (),
      new Price (row [propertyName + "_upgrade_soft"].ToInt (), row [propertyName + "_upgrade_hard"].ToInt ()),
      row [propertyName + "_value"].ToFloat (),
      row [propertyName + "_upgrade_time"].ToInt (),
      GetSkipPrice (propertyName, row),
      row [propertyName + "_power_gain"].ToInt ()
    );
  }

  /// <summary>
  /// Uses the same column scheme as the float overload, but parses the level value as an int.
  /// </summary>
  void LoadProperty (IntDataProperty property, string propertyName, TSVData.Row row)
  {
    property.SetupLevel (
      row [propertyName + "_lvl"].ToInt (),
      new Price (row [propertyName + "_upgrade_soft"].ToInt (), row [propertyName + "_upgrade_hard"].ToInt ()),
      row [propertyName + "_value"].ToInt (),
      row [propertyName + "_upgrade_time"].ToInt (),
      GetSkipPrice (propertyName, row),
      row [propertyName + "_power_gain"].ToInt ()
    );
  }

  void LoadExtraFuelData (ExtraFuelData[] data, TSVData.Row row)
  {
    int fuelLevel = row ["fuel_lvl"].ToInt ();
    // The skip cost is hard currency only, built through Price.WithVip.
    data [fuelLevel] = new ExtraFuelData (
      row ["refill_time"].ToInt (),
      Price.WithVip (row ["skip_refill_cost_hard"].ToInt ()));
  }

  Price GetSkipPrice (string propertyName, TSVData.Row row)
  {
    // Skip columns are optional and default to 0; the hard key has no _hard suffix, so it is
    // skip_speed_upgrade_cost beside skip_speed_upgrade_cost_soft.
    var skipSoftKey = "skip_" + propertyName + "_upgrade_cost_soft";
    var skipHardKey = "skip_" + propertyName + "_upgrade_cost";
    return new Price (
      row.ContainsKey (skipSoftKey) ?  row [skipSoftKey].ToInt () : 0,
      row.ContainsKey (skipHardKey) ?  row [skipHardKey].ToInt () : 0);
  }
}
