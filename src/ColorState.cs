/*
 * Two-value colour flag compared by trail, sprite and replacer code.
 */
using UnityEngine;

public enum ColorState { White, Black }
