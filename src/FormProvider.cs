/*
 * Pools BlockForm objects. Start makes one inactive copy of each template. GetBlockForm takes a
 * random pooled form, or makes a copy of a random template when the pool is empty, then activates
 * it and builds it with blocks from the given factory. ReleaseBlockForm resets a form and puts it
 * back in the pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FormProvider : BaseBehaviour {
    public List<BlockForm> originForms;
    public List<BlockForm> forms = new List<BlockForm>();
    void Start() {
        for (int index = 0; index < originForms.Count; index++) {
            BlockForm form = Instantiate<BlockForm>(originForms[index]);
            form.cTransform.parent = cTransform;
            form.cTransform.localScale = Vector3.one;
            form.cTransform.localPosition = Vector3.zero;
            form.gameObject.SetActive(false);
            forms.Add(form);
        }
    }
    public BlockForm GetBlockForm(Func<Block> getBlock) {
        BlockForm form = null;
        if (0 < forms.Count) {
            form = forms[UnityEngine.Random.Range(0, forms.Count)];
            // Removing the form keeps the same instance from being handed out twice.
            forms.Remove(form);
        } else {
            form = Instantiate<BlockForm>(originForms[UnityEngine.Random.Range(0, originForms.Count)]);
        }
        form.gameObject.SetActive(true);
        form.BuildForm(getBlock);
        return form;
    }
    public void ReleaseBlockForm(BlockForm form) {
        // This only drops the form's references to its blocks; it does not give them back to
        // BlockProvider. Without it, the next BuildForm would append to the old list.
        form.blocks.Clear();
        form.cCollider.enabled = true;
        form.cTransform.parent = cTransform;
        form.cTransform.localScale = Vector3.one;
        form.cTransform.localPosition = Vector3.zero;
        form.gameObject.SetActive(false);
        forms.Add(form);
    }
}
