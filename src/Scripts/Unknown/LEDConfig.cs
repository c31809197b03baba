/*
 * Stores one LED's colour and animation settings in serializable form and turns them into a colour
 * at a given time. ColorSerializable keeps only red, green and blue, so alpha is dropped and Get()
 * returns full alpha. A config starts from an LED's defaults or is copied from another config.
 * GetColorAtTime then evaluates the effect at time * speed + offset.
 */
using System;
using UnityEngine;

[Serializable]
public struct ColorSerializable
{
	public float m_r;
	public float m_g;
	public float m_b;

	public ColorSerializable(Color c)
	{
		m_r = c.r;
		m_g = c.g;
		m_b = c.b;
	}

	public Color Get()
	{
		return new Color(m_r, m_g, m_b);
	}
}

[Serializable]
public class LEDConfig
{
	public ColorSerializable m_colour;
	public LEDEffect m_effect;
	public float m_speed;
	public float m_offset;
	public bool m_allowChangeColour = true;
	public bool m_allowChangeEffect = true;
	
	public LEDConfig(LED led)
	{
		m_colour = new ColorSerializable(led.m_lightColor);
		m_effect = led.m_defaultEffect;
		m_speed = led.m_defaultEffectSpeed;
		m_offset = 0.0f;
		m_allowChangeColour = led.m_allowRecolour;
		m_allowChangeEffect = led.m_allowEffects;
	}

	public LEDConfig(LEDConfig cfg)
	{
		Set(cfg);
	}

	public LEDConfig()
	{
		
	}

	public void Set(LEDConfig lEDConfig)
	{
		m_colour = lEDConfig.m_colour;
		m_effect = lEDConfig.m_effect;
		m_speed = lEDConfig.m_speed;
		m_offset = lEDConfig.m_offset;
		m_allowChangeColour = lEDConfig.m_allowChangeColour;
		m_allowChangeEffect = lEDConfig.m_allowChangeEffect;
	}

	/// <summary>
	/// Unlike Set, this copies only what this config's own permission flags allow and never changes
	/// those flags. Colour and effect are gated separately.
	/// </summary>
	public void SetValues(LEDConfig lEDConfig)
	{
		if(m_allowChangeColour)
		{
			m_colour = lEDConfig.m_colour;
		}

		if(m_allowChangeEffect)
		{
			m_effect = lEDConfig.m_effect;
			m_speed = lEDConfig.m_speed;
			m_offset = lEDConfig.m_offset;
		}
	}
	
	public float GetPeriod()
	{
		switch( m_effect )
		{
		case LEDEffect.STATIC: 
			return 0.0f;
		case LEDEffect.BREATHE: 
			return 2.546479f;
		case LEDEffect.RAINBOW:
		case LEDEffect.FLASH:
		case LEDEffect.RAMP: 
			return 1.0f;
		}
		return 1.0f;
	}

	public Color GetColorAtTime( float time )
	{
		Color c = m_colour.Get();
		float t = time * m_speed + m_offset;
		switch( m_effect )
		{
		case LEDEffect.STATIC: 
			return c;
		case LEDEffect.BREATHE: 
			// Brightness runs from (0.5 - 1 + 1) / 4 = 0.125 to (0.5 + 1 + 1) / 4 = 0.625 of the
			// base colour. For example, at t = 4 the sine is 1, giving 0.625.
			return c * (0.5f + Mathf.Sin(t * Mathf.PI / 8.0f) + 1.0f) / 4.0f;
		case LEDEffect.RAINBOW: 
			// When recolouring is locked, the rainbow is skipped and the break falls through to
			// returning the base colour.
			if (m_allowChangeColour)
			{
				return Color.HSVToRGB(Mathf.Repeat(t, 1.0f), 1.0f, 1.0f);
			}
			else
				break;
		case LEDEffect.FLASH: 
			// Full colour for the first half of each unit cycle, half colour for the second. For
			// example, t = 1.7 repeats to 0.7, giving 0.5.
			return c * (Mathf.Repeat(t, 1.0f) > 0.5f ? 0.5f : 1.0f);
		case LEDEffect.RAMP: 
			// Brightness climbs from 0.5 to just under 1.5 over each unit of t, then drops back.
			// For example, t = 2.25 gives 0.75.
			return c * (0.5f + Mathf.Repeat(t, 1.0f));
		}
		return c;
	}
}
