/*
 * Adds nothing to Dictionary; it serves as a plain keyed map.
 */
using System.Collections.Generic;

public class DictionaryFixed<K, V> : Dictionary<K, V> {
}
