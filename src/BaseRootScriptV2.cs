/*
 * Builds a shop list at Start in a fixed order: a pre-build hook, then the sprite-name and info
 * lists, then one item per info entry, then a post-build hook, and last a table reposition. The
 * subclass creates each item. Each item is wired to the global draggable camera, so drags on the
 * item and on its image buttons scroll the list. It is then initialised with its matching sprite
 * name and info.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public abstract class BaseRootScriptV2<T_SPR_NAME, T_INFO> : BaseRootScriptV1<T_INFO>
    where T_INFO : BaseShopInfo
{
    #region Variables

    public GameObject SelectingItem;

    #endregion


    #region Customized functions

    protected abstract List<T_SPR_NAME> InitSprNames();
    protected abstract List<T_INFO> InitItemInfos();
    protected abstract void OnBeforeCreatingRoot();
    protected abstract GameObject OnCreateItem(int itemIndex);
    protected abstract void OnInitItem(GameObject itemObject, int index, T_SPR_NAME sprName, T_INFO itemInfo);

    #endregion


    #region MonoBehavior functions

    void Start()
    {
        OnBeforeCreatingRoot();

        List<T_SPR_NAME> sprNames = InitSprNames();
        List<T_INFO> itemInfos = InitItemInfos();

        for (int i = 0; i < itemInfos.Count; i++)
        {
            GameObject itemObject = OnCreateItem(i);
            itemObject.GetComponent<UIDragCamera>().draggableCamera = GetGlobalInfoHolderScript().GetDraggableCameraScript();

            //$Finding unnecessary components for blocking dragging camera: image_button

            foreach (Component imageButton in itemObject.GetComponentsInChildren(typeof(UIImageButton), true))
            {
                UIDragCamera uDragCamera = imageButton.gameObject.AddComponent<UIDragCamera>();
                uDragCamera.draggableCamera = GetGlobalInfoHolderScript().GetDraggableCameraScript();
            }

            // The info list sets the item count. If the sprite list is shorter, the extra items
            // get the type's default, e.g. null for class types.
            T_SPR_NAME sprName = (sprNames != null && i < sprNames.Count) ? sprNames[i] : default(T_SPR_NAME);
            T_INFO itemInfo = (itemInfos != null && i < itemInfos.Count) ? itemInfos[i] : null;

            OnInitItem(itemObject, i, sprName, itemInfo);
        }

        OnAfterCreatingRoot();

        GetTable().repositionNow = true;
    }

    #endregion


    #region Event functions

    protected virtual void OnAfterCreatingRoot()
    {
    }

    #endregion
}
