/*
 * Groups the optional callbacks that describe one item state; any may be null, so callers check
 * before invoking them.
 */
using System;

public class ItemActions
{
    public Action OnEnterState;

    public Action OnLeaveState;

    public Action OnImageClicked;

    public Action OnBtnBuyClicked;

    public Action OnItemChanged;
}
