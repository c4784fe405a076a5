/*
 * Adds nothing to BasicAnimeZenroTro; it is a separate component type with the same behaviour.
 */
using UnityEngine;

public class BasicAnimeZenroTroChild1 : BasicAnimeZenroTro {
}
