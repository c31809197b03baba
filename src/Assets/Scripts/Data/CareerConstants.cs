/*
 * Holds career tuning values as static fields. DesignConstants.Load fills them by field name from
 * the design table, so each field needs a row with its exact name. Renaming a field without its
 * row leaves the field at its default value and logs an error.
 */
using System.Collections.Generic;
using System.Linq;

public static class CareerConstants
{
    public static int s_startingCash;
    public static int s_startingRent;
    public static int s_startDateYear;
    public static int s_startDateMonth;
    public static int s_startDateDay;

    public static int s_freeOverdraft;
    public static int s_maxOverdraft;
    public static int s_hardLimit;
    public static int s_overdraftCost;

    public static int s_maxJobs;
    public static int s_minJobsPerDay;
    public static int s_maxJobsPerDay;
    public static int s_jobExpiry;
    public static int s_chanceStoryJob;
    public static int s_chance3DMarkJob;
    public static int s_budgetGracePercentage;
    public static int s_maxBudgetNearest;
    /// <summary>
    /// Although private, this field is still filled. The loader reads non-public statics and parses
    /// the row's key:value text into the map.
    /// </summary>
    static Dictionary<int, int> s_jobBudgetNearest;
    public static int s_hardModeRewardPenalty;
    public static int s_hardModeBudgetPenalty;
    public static int s_unlockHardModeLevel;

    public static string s_outrightFailObjectives;
    public static string s_hiddenObjectives;
    public static string s_hiddenObjectivesBuild;
    public static string s_hiddenObjectivesNoBudget;
    public static int s_chanceOfHiddenSuccessReview;
    public static int s_numberReviewsForStarRating;

    public static int s_customWaterChance;
    public static int s_waterCoolChance;
    public static int s_waterCooledGPUChance;
    public static int s_doubleGPUChance;
    public static int s_SSDChance;
    public static int s_siliconLotteryPercentage;

    public static int s_invoiceUsedValue;
    public static int s_brokenDiscount;
    public static int s_benchmarkForNoBonus;
    public static int s_benchmarkForMaxBonus;
    public static int s_maxBenchmarkBonusPercentage;
    public static int s_canBootResaleBonus;

    /// <summary>
    /// These are parsed from table text by whatever route DesignConstants.Parse finds for the type:
    /// a string conversion operator, or a field=value list.
    /// </summary>
    public static DeliveryOption s_delivery1;
    public static DeliveryOption s_delivery2;
    public static DeliveryOption s_delivery3;
    public static DeliveryOption s_PCBayDelivery;

    public static int s_numberOffers;
    public static int s_percentageOffersPCs;
    public static int s_percentageOfferPCsBroken;
    public static int s_daysForAuction;
    public static int s_minMarketValue;
    public static int s_maxMarketValue;

    public static string s_shareOffers;
    public static int s_sharesToChangeName;
    public static string s_teaserEmails;

    // Budget thresholds in ascending order, each with the amount a budget up to it is rounded up to.
    public static Dictionary<int, int> GetJobBudgetConstants()
    {
        // Before the table has loaded, callers get an empty map rather than null.
        if (s_jobBudgetNearest == null)
        {
            return new Dictionary<int, int>();
        }
        // Returns a fresh copy, so callers can change it without touching the loaded map. For
        // example, {500:50, 100:10} comes back as {100:10, 500:50}.
        return s_jobBudgetNearest.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
    }
}
