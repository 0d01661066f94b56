/*
 * Device permission kinds numbered from 1001, with End one past the last.
 */
using UnityEngine;

public enum EPermission
{
    WRITE_EXTERNAL_STORAGE = 1001,
    GET_ACCOUNTS,
    READ_PHONE_STATE,
    RECORD_AUDIO,
    End
}
