/*
 * Keeps a dictionary that Unity can store by mirroring it into parallel key and value arrays.
 * UpdateSerializationData must run before saving, and UpdateAfterDeserialization after loading,
 * because nothing in this class calls them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElraTor
{
	[Serializable]
	public abstract class ElraTorSerializableDictionary<K, V>
	{
		public Dictionary<K, V> Dictionary
		{
			get
			{
				return this.dictionary;
			}
		}

		public void UpdateSerializationData()
		{
			this.keys = this.dictionary.Keys.ToArray<K>();
			this.values = this.dictionary.Values.ToArray<V>();
		}

		public void UpdateAfterDeserialization()
		{
			if (this.dictionary == null)
			{
				this.dictionary = new Dictionary<K, V>();
			}
			else
			{
				this.dictionary.Clear();
			}
			if (this.keys != null)
			{
				for (int i = 0; i < this.keys.Length; i++)
				{
					// The values array must be at least as long as keys; a repeated key keeps its
					// last value.
					this.dictionary[this.keys[i]] = this.values[i];
				}
			}
		}

		[SerializeField]
		private K[] keys;

		[SerializeField]
		private V[] values;

		[NonSerialized]
		private Dictionary<K, V> dictionary = new Dictionary<K, V>();
	}
}
