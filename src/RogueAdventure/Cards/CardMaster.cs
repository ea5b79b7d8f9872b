/*
 * Holds the game's card catalogue as a single component kept across scene loads, and answers which
 * cards are locked, activated or free to offer. Awake builds one Card per catalogue entry with
 * Card's chained setters, and every lookup and random draw scans that list, handing back one
 * shared placeholder card when nothing qualifies. Each Card carries activated, initialized and
 * used flags that ResetCards clears, and a lock flag that it leaves alone; SetUnlockedCards
 * restores locks from a list of integer ids. Activating or unlocking a card raises a static event
 * on Card so other code can react. Code that reads Instance or the card list must run after this
 * component's Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

using NORTEZA;


namespace RogueAdventure.Cards {
	public class CardMaster : MonoBehaviour {

		/// <summary>
		/// Set by the first CardMaster to wake; later copies see it non-null and destroy
		/// themselves.
		/// </summary>
		private static CardMaster m_Instance;
		/// <summary>
		/// Unity serializes these sprite fields on the component, so they must be filled before
		/// Awake runs, because Awake copies each reference into its card at construction.
		/// </summary>
		public Sprite iconRadio;
		public Sprite iconExperimentalPill;
		public Sprite iconCFCPropellant;
		public Sprite iconHFAPropellant;
		public Sprite iconEnergyDrink;
		public Sprite iconValueSizeCanister;
		public Sprite iconHamburger;
		public Sprite iconHydrocortisone;
		public Sprite iconVitamins;
		public Sprite iconClip;
		public Sprite iconEpicLiquid;
		public Sprite iconPill;
		public Sprite iconWater;
		public Sprite iconLaxative;
		public Sprite iconDDT;
		public Sprite iconBeans;
		public Sprite iconSurgery;
		public Sprite iconAntibiotics;
		public Sprite iconVaseline;
		public Sprite iconToySoldier;
		public Sprite iconNewSneakers;
		public Sprite iconMorphine;
		public Sprite iconCaffeine;
		public Sprite iconCanister;
		public Sprite iconLobotomy;
		public Sprite iconApple;
		public Sprite iconAntidepressant;
		public Sprite iconLoveLetter;
		public Sprite iconSweetPoison;
		public Sprite iconAntihistamine;
		public Sprite iconBinoculars;
		public Sprite iconRocksolid;
		public Sprite iconWillpower;
		public Sprite iconLeatherHelmet;
		public Sprite iconCandybar;
		public Sprite iconSticker;
		public Sprite iconBlanket;
		public Sprite iconFacemask;
		public Sprite iconMachinery;
		public Sprite iconDowsingRod;
		public Sprite iconJokeBook;
		public Sprite iconUnstoppable;
		public Sprite iconMotivationBoost;
		public Sprite iconGuardian;
		public Sprite iconRubberduck;
		public Sprite iconClover;
		public Sprite iconPresent;
		public Sprite iconDiary;
		public Sprite iconOverdose;
		public Sprite iconSecretRecipe;
		public Sprite iconBackpack;
		public Sprite iconFruitBasket;
		public Sprite iconRainbow;
		public Sprite iconHappyTimes;
		public Sprite iconGreed;
		public Sprite iconExplosiveRage;
		public Sprite iconBlackDuck;
		public Sprite iconGrudge;
		public Sprite iconPocketHoleOfWonders;
		public Sprite iconBlunderbuss;
		public Sprite iconReverse;
		public Sprite iconDeterminedChili;
		public Sprite iconToyHammer;
		public Sprite iconBottleRockets;
		public Sprite iconSlugOfFury;
		public Sprite iconEmptyCard;
		/// <summary>
		/// Built once in Awake; null until then, so every query below throws if it is called
		/// earlier.
		/// </summary>
		private List<Card> cards;
		/// <summary>
		/// The placeholder returned when a draw finds nothing. It is not in the card list, so the
		/// list scans never match or reset it.
		/// </summary>
		private Card m_EmptyCard;
		
		public static CardMaster Instance {
			get { return m_Instance;}	
		}

		/// <summary>
		/// Returns the live list, not a copy, so adding or removing entries through it changes the
		/// catalogue every query uses.
		/// </summary>
		public List<Card> AllCards {
			get { return cards;}
		}

		public Card EmptyCard {
			get { return m_EmptyCard;}
		}

		/// <summary>
		/// Runs once per instance. Only the first instance builds cards; a duplicate destroys its
		/// GameObject and returns before touching the list.
		/// </summary>
		private void Awake() {
			if (Instance != null) {
				Destroy(gameObject);
				return;
			}
			m_Instance = this;
			// Keeps the catalogue, and with it each card's lock and activation state, alive when
			// scenes change.
			DontDestroyOnLoad(gameObject);

			// Its price tier is left at the enum default, Common, so GetPrice gives 15 for it. It
			// is neither locked nor activated.
			m_EmptyCard = new Card {
				name = "This is empty card",
				description = "Nothing to see here",
				type = Card.CardType.EMPTY,
				icon = iconEmptyCard
			};
			// Cards are searched by type in this order, so if two entries shared a type only the
			// first would ever be found. Entries end with Locked() to start locked, and
			// UsableOnlyOnce() sets that flag. Not every CardType has an entry: DDT, Canister and
			// Machinery are absent, so GetCard returns null for them.
			cards = new List<Card> {
				new Card().Id(Card.CardType.Antihistamine).Name("Antihistamine").Description("Gain a shield against the first hit on each level").Image(iconAntihistamine).Price(Card.CardPriceTier.Rare),
				new Card().Id(Card.CardType.Morphine).Name("Morphine").Description("Regain some HP lost during each level").Image(iconMorphine).Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.Lobotomy).Name("Lobotomy").Description("HP +5, Damage +8, Speed -50%, Capacity set to 1").Image(iconLobotomy).Price(Card.CardPriceTier.Common).UsableOnlyOnce(),
				new Card().Id(Card.CardType.Hydrocortisone).Name("Hydrocortisone").Description("Invulnerability time increased. Unlimited capacity while invulnerable").Image(iconHydrocortisone).Price(Card.CardPriceTier.Legendary).UsableOnlyOnce(),
				new Card().Id(Card.CardType.SecretRecipe).Name("Secret recipe").Description("Secret recipe + Pill + Clip + Water = Magic surprise!").Image(iconSecretRecipe).Price(Card.CardPriceTier.Gift).UsableOnlyOnce(),
				new Card().Id(Card.CardType.Antidepressant).Name("Antidepressant").Description("After every level HP +1").Image(iconAntidepressant).Price(Card.CardPriceTier.Legendary).Locked(),
				new Card().Id(Card.CardType.Vitamins).Name("Vitamins").Description("Firerate +25%, Speed +10%, Damage +1").Image(iconVitamins).UsableOnlyOnce().Price(Card.CardPriceTier.Common).Locked(),
				new Card().Id(Card.CardType.NewSneakers).Name("New Sneakers").Description("Speed +25%, HP +1").Image(iconNewSneakers).UsableOnlyOnce().Price(Card.CardPriceTier.Common),
				new Card().Id(Card.CardType.Antibiotics).Name("Antibiotics").Description("HP +2").Image(iconAntibiotics).UsableOnlyOnce().Price(Card.CardPriceTier.Common),
				new Card().Id(Card.CardType.LoveLetter).Name("Love Letter").Description("Damage doubled until losing HP").Image(iconLoveLetter).Price(Card.CardPriceTier.Epic),
				new Card().Id(Card.CardType.Laxative).Name("Laxative").Description("Uh oh... This is going to be nasty!").Image(iconLaxative).UsableOnlyOnce().Price(Card.CardPriceTier.Rare).Locked(),
				new Card().Id(Card.CardType.ExperimentalPill).Name("Experimental Pill").Description("Speed +35%, HP set to 1, gain vaccine at the start of each level").Image(iconExperimentalPill).UsableOnlyOnce().Price(Card.CardPriceTier.Common).Locked(),
				new Card().Id(Card.CardType.Pill).Name("Pill").Description("Speed +5%").Image(iconPill).UsableOnlyOnce().Price(Card.CardPriceTier.Gift),
				new Card().Id(Card.CardType.Hamburger).Name("Hamburger").Description("Damage +2").Image(iconHamburger).UsableOnlyOnce().Price(Card.CardPriceTier.Common),
				new Card().Id(Card.CardType.ToySoldier).Name("Toy Soldier").Description("Bullets explode!").Image(iconToySoldier).Price(Card.CardPriceTier.Legendary).Locked(),
				new Card().Id(Card.CardType.Vaseline).Name("Vaseline").Description("Bullets go through enemies").Image(iconVaseline).Price(Card.CardPriceTier.Rare).Locked(),
				new Card().Id(Card.CardType.ScatterShot).Name("Scatter Shot").Description("Shoot two extra bullets forward").Image(iconHFAPropellant).Price(Card.CardPriceTier.Legendary).Locked(),
				new Card().Id(Card.CardType.SideEffect).Name("Side Effect").Description("Shoot two extra bullets sideways").Image(iconCFCPropellant).Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.Radio).Name("Radio").Description("Bullets stop target on hit").Image(iconRadio).Price(Card.CardPriceTier.Legendary).Locked(),
				new Card().Id(Card.CardType.ValueSizeCanister).Name("Value Size Canister").Description("Capacity +4").Image(iconValueSizeCanister).Price(Card.CardPriceTier.Rare),
				new Card().Id(Card.CardType.Beans).Name("Beans").Description("Enemies explode!").Image(iconBeans).Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.Surgery).Name("Surgery").Description("Double bullet damage. At the start of every level HP -1").Image(iconSurgery).Price(Card.CardPriceTier.Rare).Locked(),
				new Card().Id(Card.CardType.Binoculars).Name("Binoculars").Description("Bullet range doubled").Image(iconBinoculars).UsableOnlyOnce().Price(Card.CardPriceTier.Epic),
				new Card().Id(Card.CardType.Backpack).Name("Backpack").Description("Double capacity").Image(iconBackpack).UsableOnlyOnce().Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.Clip).Name("Clip").Description("Capacity +1").Image(iconClip).UsableOnlyOnce().Price(Card.CardPriceTier.Gift),
				new Card().Id(Card.CardType.EnergyDrink).Name("Energy Drink").Description("Reload time -35%").Image(iconEnergyDrink).UsableOnlyOnce().Price(Card.CardPriceTier.Common),
				new Card().Id(Card.CardType.Apple).Name("Apple").Description("Double the vaccine collected after each level").Image(iconApple).Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.FruitBasket).Name("Fruit Basket").Description("Gain more vaccine from every enemy").Image(iconFruitBasket).Price(Card.CardPriceTier.Rare),
				new Card().Id(Card.CardType.EpicLiquid).Name("Epic Liquid").Description("HP +10").Image(iconEpicLiquid).Price(Card.CardPriceTier.Legendary).UsableOnlyOnce(),
				new Card().Id(Card.CardType.CaffeineOverdose).Name("Caffeine Overdose").Description("Reload time -90%").Image(iconCaffeine).Price(Card.CardPriceTier.Legendary).UsableOnlyOnce().Locked(),				
				new Card().Id(Card.CardType.Water).Name("Water").Description("HP +1").Image(iconWater).Price(Card.CardPriceTier.Gift).UsableOnlyOnce(),
				new Card().Id(Card.CardType.SweetPoison).Name("Sweet Poison").Description("HP -1 at the end of every level. 35% chance to block collision damage").Image(iconSweetPoison).Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.Rocksolid).Name("Rocksolid").Description("Gain invulnerability by turning into stone when taking damage. Moving breaks the effect.").Image(iconRocksolid).Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.Willpower).Name("Willpower").Description("Reset respawn cost").Image(iconWillpower).Price(Card.CardPriceTier.Rare),
				new Card().Id(Card.CardType.LeatherHelmet).Name("Leather Helmet").Description("Gain vaccine when taking damage").Image(iconLeatherHelmet).Price(Card.CardPriceTier.Rare).Locked(),
				new Card().Id(Card.CardType.Candybar).Name("Candybar").Description("More consistent damage").Image(iconCandybar).Price(Card.CardPriceTier.Rare),
				new Card().Id(Card.CardType.Sticker).Name("Sticker").Description("Max damage +2").Image(iconSticker).Price(Card.CardPriceTier.Common),
				new Card().Id(Card.CardType.Blanket).Name("Blanket").Description("Critical hit chance +5%").Image(iconBlanket).Price(Card.CardPriceTier.Common).Locked(),
				new Card().Id(Card.CardType.FaceMask).Name("Face Mask").Description("Critical hit chance +2%").Image(iconFacemask).Price(Card.CardPriceTier.Common),
				new Card().Id(Card.CardType.Treasure).Name("Dowsing Rod").Description("Treasure chest spawn chance +5%").Image(iconDowsingRod).Price(Card.CardPriceTier.Common),
				new Card().Id(Card.CardType.JokeBook).Name("Joke Book").Description("Gain 5% chance to empty weapon charge at once").Image(iconJokeBook).Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.Unstoppable).Name("Unstoppable").Description("No movement penalty when shooting").Image(iconUnstoppable).Price(Card.CardPriceTier.Common),
				new Card().Id(Card.CardType.Guardian).Name("Guardian").Description("Invulnerable while reloading").Image(iconGuardian).Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.RubberDuck).Name("Rubber Duck").Description("Firerate +25%, Damage +5").Image(iconRubberduck).Price(Card.CardPriceTier.Rare),	
				new Card().Id(Card.CardType.Clover).Name("Clover").Description("100% Crit chance on first bullet").Image(iconClover).Price(Card.CardPriceTier.Rare),
				new Card().Id(Card.CardType.Present).Name("Present").Description("Random bonus: HP +1, Capacity +1, Vaccine +50 or Item drop").Image(iconPresent).Price(Card.CardPriceTier.Common),
				new Card().Id(Card.CardType.Diary).Name("Diary").Description("Damage +2 when taking damage").Image(iconDiary).Price(Card.CardPriceTier.Epic),
				new Card().Id(Card.CardType.Overdose).Name("Overdose").Description("HP is set to 1, Damage +2 for each HP lost when activated").Image(iconOverdose).Price(Card.CardPriceTier.Rare),
				new Card().Id(Card.CardType.Rainbow).Name("Rainbow").Description("100% Treasure Chest spawn chance").Image(iconRainbow).Price(Card.CardPriceTier.Legendary).Locked(),
				new Card().Id(Card.CardType.HappyTimes).Name("Happy Times").Description("Damage +1 from every HP").Image(iconHappyTimes).Price(Card.CardPriceTier.Rare).Locked(),
				new Card().Id(Card.CardType.MotivationBoost).Name("Motivation boost").Description("First bullet after every recharge is powered up").Image(iconMotivationBoost).Price(Card.CardPriceTier.Legendary).Locked(),
				new Card().Id(Card.CardType.BlackDuck).Name("Black Duck").Description("Buff or Debuff on every level").Image(iconBlackDuck).Price(Card.CardPriceTier.Epic),
				new Card().Id(Card.CardType.ExplosiveRage).Name("Explosive rage").Description("Explode on random intervals and when taking damage").Image(iconExplosiveRage).Price(Card.CardPriceTier.Legendary).Locked(),
				new Card().Id(Card.CardType.Greed).Name("Greed").Description("100% Vaccine Machine spawn chance").Image(iconGreed).Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.Grudge).Name("Grudge").Description("Deal bullet damage to alive enemies when taking damage").Image(iconGrudge).Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.PocketHoleOfWonders).Name("Pocket Hole Of Wonders").Description("Drops vaccine when taking damage first time").Image(iconPocketHoleOfWonders).Price(Card.CardPriceTier.Epic).UsableOnlyOnce(),
				new Card().Id(Card.CardType.Blunderbuss).Name("Blunderbuss").Description("Damage +5, but reduces firerate during level").Image(iconBlunderbuss).Price(Card.CardPriceTier.Rare).Locked(),
				new Card().Id(Card.CardType.Reverse).Name("Reverse").Description("Damage +5, Firerate +50% reverses shooting directions").Image(iconReverse).Price(Card.CardPriceTier.Rare).Locked(),
				new Card().Id(Card.CardType.DeterminedChili).Name("Determined Chili").Description("Increases damage by 1 for 3 seconds after kill, can be stacked").Image(iconDeterminedChili).Price(Card.CardPriceTier.Epic).Locked(),
				new Card().Id(Card.CardType.ToyHammer).Name("Toy Hammer").Description("Damage +3").Image(iconToyHammer).Price(Card.CardPriceTier.Common).Locked(),
				new Card().Id(Card.CardType.BottleRockets).Name("Bottle Rockets").Description("Firerate +20%").Image(iconBottleRockets).Price(Card.CardPriceTier.Common).Locked(),
				new Card().Id(Card.CardType.SlugOfFury).Name("Slug Of Fury").Description("When taking damage gain Damage +5 Firerate +100% for 7 seconds").Image(iconSlugOfFury).Price(Card.CardPriceTier.Legendary).Locked(),
				new Card().Id(Card.CardType.Lure).Name("Lure").Description("Attracts moving enemies towards itself").Image(iconEmptyCard).Price(Card.CardPriceTier.Rare)
			};
			Debug.Log("Cards: " + cards.Count);
		}

		/// <summary>
		/// Each int is cast straight to CardType, so saved ids follow the enum's numeric order. For
		/// example 0 is Radio and 12 is Pill, which means reordering the enum changes what stored
		/// ids mean. Every id must name a type that has an entry, because GetCard returns null
		/// otherwise.
		/// </summary>
		public void SetUnlockedCards(List<int> unlocked) {
			for (int i = 0; i < unlocked.Count; i++) {
				Card card = GetCard((Card.CardType)unlocked[i]);
				// Skipping cards that are already unlocked avoids Unlock's warning, so duplicate
				// ids are harmless. The silent unlock does not raise OnCardUnlocked, because this
				// only restores state that was already known.
				if (card.IsLocked) {
					card.Unlock(true);
				}
			}
		}

		/// <summary>
		/// Gives false both for a type with no entry and for a card that is locked or already
		/// activated.
		/// </summary>
		public bool IsCardAvailable(Card.CardType cardType) {
			for (int i = 0; i < cards.Count; i++) {
				if (cards[i].type == cardType) {
					return cards[i].IsNotActivatedAndNotLocked;
				} 
			}
			return false;
		}

		public bool IsCardActivated(Card.CardType cardType) {
			for (int i = 0; i < cards.Count; i++) {
				if (cards[i].type == cardType) {
					return cards[i].IsActivated;
				} 
			}
			return false;
		}

		/// <summary>
		/// A linear scan that returns the first card with a matching type, or null when there is
		/// none.
		/// </summary>
		public Card GetCard(Card.CardType cardType) {

			for (int i = 0; i < cards.Count; i++) {
				if (cards[i].type == cardType) {
					return cards[i];
				} 
			}
			return null;
		}

		/// <summary>
		/// Builds a fresh list on each call, in catalogue order.
		/// </summary>
		public List<Card> GetActiveCards() {
			var activeCards = new List<Card>();
			for (int i = 0; i < cards.Count; i++) {
				if (cards[i].IsActivated) {
					activeCards.Add(cards[i]);
				} 
			}
			return activeCards;
		}

		/// <summary>
		/// Always returns exactly count entries when count is positive, padding with the shared
		/// EmptyCard. For example, count 3 with one eligible card gives that card followed by
		/// EmptyCard twice, and the padding entries are the same instance. A count of zero or less
		/// gives an empty list.
		/// </summary>
		public List<Card> GetRandomNotActivatedNotLockedCards(int count) {
			var notActivatedCards = new List<Card>();
			for (int i = 0; i < cards.Count; i++) {
				if (cards[i].IsNotActivatedAndNotLocked) {
					notActivatedCards.Add(cards[i]);
				} 
			}
			// Shuffling the eligible list and taking its first n entries draws without repeats, so
			// no real card appears twice in one result.
			notActivatedCards.Shuffle();
			
			var randomCards = new List<Card>();
			// n is the smaller of count and the number of eligible cards, so the copy loop never
			// indexes past the list.
			int n = (count > notActivatedCards.Count) ? notActivatedCards.Count : count;
			for (int i = 0; i < n; i++) {
				randomCards.Add(notActivatedCards[i]);
			}
			if (n < count) {
				for (int i = 0; i < count - n; i++) {
					randomCards.Add(this.EmptyCard);
				}
			}
			return randomCards;
		}

		/// <summary>
		/// Uses the same filter as IsNotActivatedAndNotLocked and draws a single card, falling back
		/// to EmptyCard when nothing qualifies.
		/// </summary>
		public Card GetRandomNotActivated() {

			var notActivatedCards = new List<Card>();
			for (int i = 0; i < cards.Count; i++) {
				if (!cards[i].IsActivated && !cards[i].IsLocked) {
					notActivatedCards.Add(cards[i]);
				} 
			}

			if (notActivatedCards.Count == 0) {
				return EmptyCard;
			}
			return notActivatedCards.PickRandom();
		}

		public List<Card> GetLockedCards() {
			var lockedCards = new List<Card>();
			for (int i = 0; i < cards.Count; i++) {
				if (cards[i].IsLocked) {
					lockedCards.Add(cards[i]);
				} 
			}
			return lockedCards;
		}

		/// <summary>
		/// Picks among locked cards but does not unlock the one it returns. A null cardsToDiscard
		/// means no card is excluded.
		/// </summary>
		public Card GetRandomLockedCard(List<Card.CardType> cardsToDiscard) {
			var lockedCards = new List<Card>();
			for (int i = 0; i < cards.Count; i++) {
				if (cards[i].IsLocked) {
					if (cardsToDiscard == null || cardsToDiscard.Contains(cards[i].type) == false) {
						lockedCards.Add(cards[i]);
					} else {
						Debug.Log("Discarding card: " + cards[i].type);
					}
				} 
			}
			// Gives EmptyCard when every card is unlocked or every locked card was discarded.
			if (lockedCards.Count == 0) {
				return EmptyCard;
			}
			return lockedCards.PickRandom();
		}

		/// <summary>
		/// Unlike SetUnlockedCards, this unlock is not silent, so OnCardUnlocked fires for the
		/// chosen card. It gives EmptyCard, and unlocks nothing, once no locked cards remain.
		/// </summary>
		public Card UnlockRandomCard() {
			var lockedCards = new List<Card>();
			for (int i = 0; i < cards.Count; i++) {
				if (cards[i].IsLocked) {
					lockedCards.Add(cards[i]);
				} 
			}
			if (lockedCards.Count == 0) {
				return EmptyCard;
			}
			var randomCard = lockedCards.PickRandom();
			randomCard.Unlock();
			return randomCard;
		}

		/// <summary>
		/// Clears the activated, initialized and used flags on every catalogued card, but not lock
		/// state. Cards set up with DebugEnableAndActivate stay activated.
		/// </summary>
		public void ResetCards() {
			for (int i = 0; i < cards.Count; i++) {
				cards[i].Reset();
			}
		}
	}

	/// <summary>
	/// A plain serializable data object; instances are built with the chained setters below, each
	/// of which returns the same card.
	/// </summary>
	[Serializable]
	public class Card {

		[Serializable]
		public enum CardType {
			/// <summary>
			/// The placeholder sits at -1, so real card types count from 0, which is what the saved
			/// integer ids in SetUnlockedCards rely on.
			/// </summary>
			EMPTY = -1,
			Radio,
			ExperimentalPill,
			SideEffect,
			ScatterShot,
			EnergyDrink,
			Hamburger,
			Hydrocortisone,
			Vitamins,
			Clip,
			EpicLiquid,
			FruitBasket,
			Backpack,
			Pill,
			Water,
			Laxative,
			SecretRecipe,
			DDT,
			Beans,
			Surgery,
			Antibiotics,
			Vaseline,
			ToySoldier,
			NewSneakers,
			Morphine,
			CaffeineOverdose,
			Canister,
			Lobotomy,
			Apple,
			Antidepressant,
			LoveLetter,
			SweetPoison,
			Antihistamine,
			ValueSizeCanister,
			Binoculars,
			Rocksolid,
			Willpower,
			LeatherHelmet,
			RubberDuck,
			Candybar,
			Sticker,
			Blanket,
			FaceMask,
			Machinery,
			Treasure,
			JokeBook,
			Unstoppable,
			MotivationBoost,
			Guardian,
			Clover,
			Present,
			Diary,
			Overdose,
			Rainbow,
			HappyTimes,
			BlackDuck,
			ExplosiveRage,
			Greed,
			Grudge,
			PocketHoleOfWonders,
			Blunderbuss,
			Reverse,
			DeterminedChili,
			ToyHammer,
			BottleRockets,
			SlugOfFury,
			Lure,
		}

		/// <summary>
		/// Declaration order gives Gift the value 3, between Epic and Legendary, but its price is
		/// 0; GetTierPrice maps each tier explicitly, so the order does not affect prices.
		/// </summary>
		[Serializable]
		public enum CardPriceTier {
			Common,
			Rare,
			Epic,
			Gift,
			Legendary,
		}

		/// <summary>
		/// These events are static, so one subscription hears every card. A handler receives the
		/// card that changed.
		/// </summary>
		public static event Action<Card> OnCardActivated;
		public static event Action<Card> OnCardUnlocked;
		
		[SerializeField] public CardType type;
		[SerializeField] public string name;
		[SerializeField] public string description;
		[SerializeField] public Sprite icon;
		/// <summary>
		/// Cleared by Reset unless m_DebugEnabled is set.
		/// </summary>
		[SerializeField] bool m_Activated = false;
		[SerializeField] bool m_UsableOnlyOnce = false;
		/// <summary>
		/// Initialize and Use only set these two flags and Reset only clears them. What they mean
		/// is decided by the code that calls those methods.
		/// </summary>
		[SerializeField] bool m_IsInitialized = false;
		[SerializeField] bool m_IsUsed = false;
		[SerializeField] bool m_IsLocked = false;
		/// <summary>
		/// When true, Reset leaves the card activated.
		/// </summary>
		[SerializeField] bool m_DebugEnabled = false;
		[SerializeField] CardPriceTier m_PriceTier;

		public Card Id(CardType type) {
			this.type = type;
			return this;
		}

		public Card Name(string name) {
			this.name = name;
			return this;
		}

		public Card Description(string description) {
			this.description = description;
			return this;
		}

		public Card Image(Sprite sprite) {
			this.icon = sprite;
			return this;
		}

		public Card Price(CardPriceTier priceTier) {
			this.m_PriceTier = priceTier;
			return this;
		}

		/// <summary>
		/// Sets the flags directly instead of going through ActivateCard, so it skips the lock
		/// check and raises no OnCardActivated.
		/// </summary>
		public Card DebugEnableAndActivate() {
			this.m_DebugEnabled = true;
			this.m_IsLocked = false;
			this.m_Activated = true;
			return this;
		}

		public Card UsableOnlyOnce() {
			this.m_UsableOnlyOnce = true;
			return this;
		}

		public Card Locked() {
			this.m_IsLocked = true;
			return this;
		}

		public CardType GetCardType() {
			return type;
		}

		public bool IsUsableOnlyOnce {
			get { return m_UsableOnlyOnce;}
		}

		public bool IsInitialized {
			get { return m_IsInitialized;}
		}

		public bool IsUsed {
			get { return m_IsUsed;}
		}

		public bool IsActivated {
			get { return m_Activated;}
		}

		public bool IsNotActivatedAndNotLocked {
			get { return m_Activated == false && m_IsLocked == false;}
		}

		public bool IsLocked {
			get { return m_IsLocked;}
		}

		/// <summary>
		/// True only for the Epic tier; a Legendary card returns false.
		/// </summary>
		public bool IsEpic() {
			return m_PriceTier == CardPriceTier.Epic;
		}

		/// <summary>
		/// A locked card or one that is already active is rejected with a warning and no event, so
		/// OnCardActivated fires at most once between resets.
		/// </summary>
		public void ActivateCard() {
			if (IsLocked) {
				Debug.LogWarning("Trying to activate locked card: " + this.type);
				return;
			}
			if (m_Activated) {
				Debug.LogWarning("Trying to activate already activated card: " + this.type);
				return;
			}
			this.m_Activated = true;
			if (OnCardActivated != null) {
				OnCardActivated(this);
			}
		}

		/// <summary>
		/// Leaves m_IsLocked untouched, so unlocks survive a reset.
		/// </summary>
		public void Reset() {
			if (m_DebugEnabled == false) {
				this.m_Activated = false;
			}
			this.m_IsInitialized = false;
			this.m_IsUsed = false;
		}

		public void Initialize() {
			this.m_IsInitialized = true;
		}

		public void Use() {
			this.m_IsUsed = true;
		}

		public CardPriceTier GetPriceTier() {
			return m_PriceTier;
		}

		public int GetPrice() {
			return GetTierPrice(m_PriceTier);
		}

		/// <summary>
		/// Concatenating with an empty string turns the integer into text; for example, a Gift card
		/// gives "0".
		/// </summary>
		public string GetPriceString() {
			return "" + GetTierPrice(m_PriceTier);
		}

		/// <summary>
		/// Passing silent as true changes the flag without raising OnCardUnlocked. Unlocking a card
		/// that is already unlocked only logs a warning.
		/// </summary>
		public void Unlock(bool silent = false) {
			if (!m_IsLocked) {
				Debug.LogWarning("Trying to unlock already unlocked card: " + this.type);
				return;
			}
			this.m_IsLocked = false;
			if (silent == false && OnCardUnlocked != null) {
				OnCardUnlocked(this);
			}
		}

		private int GetTierPrice(CardPriceTier tier) {
			switch (tier) {
				case CardPriceTier.Common:
				// Any value outside the named tiers falls through to the Common price of 15.
				default:
					return 15;
				case CardPriceTier.Rare:
					return 50;
				case CardPriceTier.Epic:
					return 100; 
				case CardPriceTier.Legendary:
					return 200; 
				case CardPriceTier.Gift:
					return 0;
			}
		}
	}
	
}
