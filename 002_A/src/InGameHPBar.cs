using UnityEngine;

public class InGameHPBar : MonoBehaviour {
  public const float MIN_RATIO = 0.01f;
  private const string sSpriteName = "gui_ingame_progress_";
  private const string MONSTER_TYPE_BASE_NAME = "gui_icon_";

  /// <summary>
  /// The hp sprite.
  /// </summary>
  public UISprite hpSprite;
  public UISprite typeIcon;

  public enum HP_SPRITE {
    PC,
    MONSTER,
    TARGET,
  }

  public enum MONSTER_TYPE {
    NONE = 0,
    electric = 1,
    poison = 2,
    ice = 3,
    fire = 4,
    dark = 5,
  }

  /// <summary>
  /// Sets the value.
  /// </summary>
  /// <param name="ratio">Ratio.</param>
  public virtual void SetValue(float ratio) {
    if (null != hpSprite) {
      // Clamped to at least MIN_RATIO, so a zero or negative ratio still leaves a sliver of the
      // bar visible; values above 1 pass through unchanged.
      hpSprite.fillAmount = Mathf.Max(MIN_RATIO, ratio);
    }
  }

  public void ChangeHPSprite(HP_SPRITE type) {
    if (null != hpSprite) {
      if (type == HP_SPRITE.PC)
        hpSprite.spriteName = sSpriteName + "PC";
      else
        hpSprite.spriteName = sSpriteName + "enemy";
    }
  }

  public void ChangeMonsterType(MONSTER_TYPE type) {
    if (null == typeIcon) {
      return;
    }

    if (type == MONSTER_TYPE.NONE) {
      typeIcon.spriteName = string.Empty;
    }
    else {
      // Sprite name is the base plus the enum member name, e.g. fire gives "gui_icon_fire", so
      // renaming a member changes the sprite looked up.
      typeIcon.spriteName = MONSTER_TYPE_BASE_NAME + type.ToString();
    }
  }

  /// <summary>
  /// Numeric codes do not match the enum values: 1 maps to dark, 6 to poison, and 5 or any unlisted
  /// code gives NONE.
  /// </summary>
  public static MONSTER_TYPE GetMonsterType(int type) {
    switch (type) {
    case 1:
      return MONSTER_TYPE.dark;
    case 2:
      return MONSTER_TYPE.electric;
    case 3:
      return MONSTER_TYPE.fire;
    case 4:
      return MONSTER_TYPE.ice;
    case 6:
      return MONSTER_TYPE.poison;
    default:
      return MONSTER_TYPE.NONE;
    }
  }

  /// <summary>
  /// The bar of a kind of object: the player's side (players, partners, the party) gets the PC bar,
  /// every other kind the monster bar.
  /// </summary>
  public static HP_SPRITE GetHPBarType(int objectType) {
    switch ((ComponentType)objectType) {
    case ComponentType.PLAYER:
    case ComponentType.PARTNER:
    case ComponentType.PLAYER_PARTY:
      return HP_SPRITE.PC;
    default:
      return HP_SPRITE.MONSTER;
    }
  }

  public void SetHP(HP_SPRITE type) {
    ChangeHPSprite(type);
  }

  /// <summary>
  /// The bar's look while its owner is (TARGET) or stops being (MONSTER) the attack target.
  /// </summary>
  public void ChangeTargetHPSprite(HP_SPRITE type) {
    ChangeHPSprite(type);
  }
}
