/*
 * Stores one player sprite in a static field readable anywhere.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class gameData
{
    public static Sprite playerSprite;
}
