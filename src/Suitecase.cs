/*
 * Rolls a prize type and an amount for an opened case from the inspector-set probabilities and
 * ranges. OpenSuitecase calls GeneratePrizesID, then GenerateAmount with the chosen id.
 * PlayerPrefs holds the hour of the last jackpot, which gates further jackpots, and a flag set
 * once the first stars prize has been paid.
 */
using System;
using UnityEngine;

public class Suitecase : MonoBehaviour
{
	[Range(100, 100000)]
	public int amount_jackpot;

	[Range(0, 10)]
	public int amount_hp;

	[Range(0, 10)]
	public int amount_shield;

	[Range(0, 100)]
	public int prob_jackpot = 10;

	[Range(0, 100)]
	public int prob_hp = 30;

	[Range(0, 100)]
	public int prob_shield = 10;

	[Range(0, 100)]
	public int prob_stars = 50;

	[Range(0, 10000)]
	public int amount_stars = 6000;

	/// <summary>
	/// Открывает кейс и отдает приз с его количеством
	/// </summary>
	/// <returns>The prize.</returns>
	public Prizes OpenSuitecase()
	{
		var prizes = new Prizes();

		prizes.id = GeneratePrizesID();

		prizes.amount = GenerateAmount(prizes.id);

		return prizes;
	}

	#region PrivateMethods

	// Генерируем приз
	private PrizesID GeneratePrizesID()
	{
		// prizeSample is an int in 0..99; with the defaults the bands are jackpot 0..10, HP
		// 11..40, shield 41..50 and stars 51..99, so the fallthrough below is reached only when
		// the probabilities sum to less than 99.
		int prizeSample = UnityEngine.Random.Range(0, 100);
		float jackpotSample = UnityEngine.Random.Range(0f, 100f);

		if((0 <= prizeSample && prizeSample < prob_jackpot + 1))
		{
			if(PlayerPrefs.HasKey("4LCTZ7SIF7O8UMX"))
			{
				var hour = PlayerPrefs.GetInt("4LCTZ7SIF7O8UMX");

				// A jackpot needs the current hour to differ from the saved jackpot hour by more
				// than 5 in either direction, then a roughly 2% float roll; otherwise the jackpot
				// band pays stars.
				if(DateTime.Now.Hour > hour)
				{
					if(DateTime.Now.Hour - hour > 5)
					{
						if(jackpotSample <= 2)
						{
							PlayerPrefs.SetInt("4LCTZ7SIF7O8UMX", DateTime.Now.Hour);

							return PrizesID.JACKPOT;
						}
						else
						{
							return PrizesID.STARS;
						}
					}
					else
					{
						return PrizesID.STARS;
					}
				}
				else if(DateTime.Now.Hour < hour)
				{
					if(hour - DateTime.Now.Hour > 5)
					{
						if(jackpotSample <= 2)
						{
							PlayerPrefs.SetInt("4LCTZ7SIF7O8UMX", DateTime.Now.Hour);

							return PrizesID.JACKPOT;
						}
						else
						{
							return PrizesID.STARS;
						}
					}
					else
					{
						return PrizesID.STARS;
					}
				}
				else
				{
					return PrizesID.STARS;
				}
			}
			else
			{
				// With no jackpot hour saved yet, the roll threshold is 1 instead of 2.
				if(jackpotSample <= 1)
				{
					PlayerPrefs.SetInt("4LCTZ7SIF7O8UMX", DateTime.Now.Hour);

					return PrizesID.JACKPOT;
				}
				else
				{
					return PrizesID.STARS;
				}
			}
		}

		if((prob_jackpot + 1 <= prizeSample && prizeSample < prob_jackpot + 1 + prob_hp))
		{
			return PrizesID.HP;
		}

		if((prob_hp + 1 + prob_jackpot <= prizeSample && prizeSample < prob_hp + 1 + prob_shield + prob_jackpot))
		{
			return PrizesID.SHIELD;
		}


		if((prob_shield + prob_jackpot + prob_hp + 1<= prizeSample && prizeSample < prob_shield + 1 + prob_stars + prob_hp + prob_jackpot))
		{
			return PrizesID.STARS;
		}

		int modiferSample = UnityEngine.Random.Range(0, 100);

		// The modifier needs both rolls to pass, 2 in 100 and then 4 in 100, about 0.08%; every
		// other outcome is basic stars.
		if(modiferSample <= 1)
		{
			int secondModiferSample = UnityEngine.Random.Range(0, 100);

			if(secondModiferSample <= 3)
			{
				return PrizesID.MODIFER;
			}
		}

		return PrizesID.STARS_BASIC;
	}
		
	/// <summary>
	/// Generates the amount.
	/// </summary>
	/// <returns>The amount.</returns>
	/// <param name="id">Identifier.</param>
	private int GenerateAmount(PrizesID id)
	{
		// -1 is returned for any id without a branch below.
		int amount = -1;

		if(id == PrizesID.JACKPOT)
		{
			amount = amount_jackpot;
		}
		else if(id == PrizesID.HP)
		{
			// The int overload of Random.Range excludes the max, so this gives 1 to amount_hp - 1.
			amount = UnityEngine.Random.Range(1, amount_hp);
		}
		else if(id == PrizesID.SHIELD)
		{
			amount = UnityEngine.Random.Range(1, amount_shield);
		}
		else if(id == PrizesID.STARS)
		{
			if(PlayerPrefs.HasKey("suitecase"))
			{
				float randomCoins = UnityEngine.Random.Range(0f, 100f);

				// With the default amount_stars of 6000 the tiers give 550..5999, 450..3499,
				// 350..1999, 250..1499, 250..999, 150..699, and above 55 give 150..499.
				if(randomCoins <= 1)
				{
					amount = UnityEngine.Random.Range(550, amount_stars);
				}

				if(1 < randomCoins && randomCoins <= 3)
				{
					amount = UnityEngine.Random.Range(450, amount_stars - 2500);
				}

				if(3 < randomCoins && randomCoins <= 10)
				{
					amount = UnityEngine.Random.Range(350, amount_stars - 4000);
				}

				if(10 < randomCoins && randomCoins <= 20)
				{
					amount = UnityEngine.Random.Range(250, amount_stars - 4500);
				}

				if(20 < randomCoins && randomCoins <= 35)
				{
					amount = UnityEngine.Random.Range(250, amount_stars - 5000);
				}

				if(35 < randomCoins && randomCoins <= 55)
				{
					amount = UnityEngine.Random.Range(150, amount_stars - 5300);
				}

				if(55 < randomCoins && randomCoins <= 100)
				{
					amount = UnityEngine.Random.Range(150, 500);
				}
			}
			else
			{
				// The first stars prize, paid while no suitecase key is saved, is 4500..5999 by
				// default and then sets the key.
				amount = UnityEngine.Random.Range(amount_stars - 1500, amount_stars);

				PlayerPrefs.SetInt("suitecase", 0);
			}
		}
		else if(id == PrizesID.STARS_BASIC)
		{
			amount = UnityEngine.Random.Range(50, 550);
		}

		return amount;
	}
	#endregion




	void Start () {
	
	}
	
}
