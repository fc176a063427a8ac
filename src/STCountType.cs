/*
 * Serializable list of counted stats: candies, meals, obstacles, play time and distance, hearts
 * and gifts, obstacle hits taken, and currency spent. COUNT_NONE has value 0, so it is the default
 * for an unset field of this type.
 */
using System;
using UnityEngine;

/// <summary>
/// Different kinds of counts can be used to differentiate one way or another.
/// </summary>
[Serializable]
public enum STCountType {
    COUNT_NONE, // USED INTERNALLY

    COUNT_CANDIES,
    COUNT_POWER_CANDIES,
    COUNT_CANDY_MISSES,
    COUNT_COMBOS,
    COUNT_MEAL_DOUBLE,
    COUNT_MEAL_TRIPLE,
    COUNT_MEAL_SUPER,
    COUNT_SCORES,
    COUNT_COINS,
    COUNT_GAMES,
    COUNT_OBSTACLE_PIRANHAS,
    COUNT_OBSTACLE_SPIDERS,
    COUNT_OBSTACLE_ROCKS,
    COUNT_OBSTACLE_LADYBUGS,
    COUNT_TONGUE_FIRES,

    COUNT_HEARTS_LOST,
    COUNT_SECONDS_PLAYED,
    COUNT_RUN_DISTANCE,

    COUNT_FREE_GIFTS_COLLECTED,
    COUNT_HEARTS_SENT,
    COUNT_HEARTS_RECEIVED,

    COUNT_OBSTACLE_PIRANHAS_GOT_BIT,
    COUNT_OBSTACLE_SPIDERS_GOT_WEBBED,
    COUNT_OBSTACLE_LADYBUGS_TOOK_HEART,
    COUNT_OBSTACLE_ROCKS_GOT_HIT,

    COUNT_COINS_SPENT,
    COUNT_DIAMONDS_SPENT,

    COUNT_POINT_CANDIES_NON_TRACKED
}
