/*
 * Holds a member's MemberInfo, whether it is a field, and its Type.
 */
using System;
using System.Reflection;

internal struct PropertyMetadata
{
    public MemberInfo Info;
    public Boolean    IsField;
    public Type       Type;
}
