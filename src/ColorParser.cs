/*
 * Turns hex colour text into a Color, or logs an error and gives white when the text is not 6 or 8
 * hex digits.
 */
using System.Globalization;
using UnityEngine;

namespace Emblem
{
    public static class ColorParser
    {
        // Hex RRGGBB or RRGGBBAA, with or without a leading '#'
        public static Color RGBA(string hex)
        {
            var digits = hex.StartsWith("#") ? hex.Substring(1) : hex;
            if ((digits.Length == 6 || digits.Length == 8) && uint.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint value))
            {
                if (digits.Length == 6)
                    value = value << 8 | 0xFF;
                return new Color((value >> 24) / 255f, (value >> 16 & 0xFF) / 255f, (value >> 8 & 0xFF) / 255f, (value & 0xFF) / 255f);
            }

            LogWarden.LogError($"[ColorParser] Invalid color '{hex}', using white.");
            return Color.white;
        }
    }
}
