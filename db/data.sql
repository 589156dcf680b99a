-- The settings rows of screen UID02812B: captions, its stored query, toolbar, one session and its rights.
INSERT INTO ZZCAPTION (UID_CODE, LABEL_ID, CAPTION) VALUES
  ('UID02812B', 'lbl_ZZLOOKUP_ANY_COLUMN', 'Any column'),
  ('UID02812B', 'lbl_MI_NO', 'Issue No.'),
  ('UID02812B', 'lbl_MI_DT', 'Line key'),
  ('UID02812B', 'lbl_COMP_CODE', 'Company'),
  ('UID02812B', 'lbl_SERIAL_NO', 'Line No.'),
  ('UID02812B', 'lbl_TRANS_CODE', 'Transaction'),
  ('UID02812B', 'lbl_WH_CODE', 'Warehouse'),
  ('UID02812B', 'lbl_TRANS_DATE', 'Issue date'),
  ('UID02812B', 'lbl_TRANS_WO_DT', 'Work order'),
  ('UID02812B', 'lbl_TRANS_WO_NO', 'Work order No.'),
  ('UID02812B', 'lbl_ITEM_NO', 'Item'),
  ('UID02812B', 'lbl_ITEM_NAME01', 'Item name'),
  ('UID02812B', 'lbl_UOM_CODE', 'Unit'),
  ('UID02812B', 'lbl_ITEM_NAME02', 'Item name 2'),
  ('UID02812B', 'lbl_TRANS_UDFX1', 'Location'),
  ('UID02812B', 'lbl_TRANS_UDFX3', 'Item class'),
  ('UID02812B', 'lbl_TRANS_UDFX4', 'Item subclass'),
  ('UID02812B', 'lbl_TRANS_QTY', 'Quantity'),
  ('UID02812B', 'lbl_REFX_NO', 'Process'),
  ('UID02812B', 'lbl_TRANS_RMK', 'Cast No.'),
  ('UID02812B', 'lbl_USECURITY_CODE1', 'Security code 1'),
  ('UID02812B', 'lbl_USECURITY_CODE2', 'Security code 2'),
  ('UID02812B', 'lbl_USECURITY_CODE3', 'Security code 3'),
  ('UID02812B', 'lbl_USECURITY_CODE4', 'Security code 4'),
  ('UID02812B', 'lbl_USECURITY_CODE5', 'Security code 5'),
  ('UID02812B', 'lbl_USECURITY_CODE6', 'Security code 6'),
  ('UID02812B', 'lbl_USECURITY_RIGHT', 'Security right'),
  ('UID02812B', 'lbl_USTAGE_CODE', 'Stage'),
  ('UID02812B', 'lbl_UZADD_DATE', 'Added on'),
  ('UID02812B', 'lbl_UZADD_USER', 'Added by'),
  ('UID02812B', 'lbl_UZCHG_DATE', 'Changed on'),
  ('UID02812B', 'lbl_UZCHG_USER', 'Changed by'),
  ('UID02812B', 'lbl_UXDIR_CODE', 'Folder'),
  ('UID02812B', 'lbl_XUID_CODE', 'Screen'),
  ('', 'lbl_Date_Column_Title', 'yyyy-mm-dd');

INSERT INTO ZZUSQLM (USQL_CODE, FROM_CLAUSE, ORDER_CLAUSE) VALUES ('QID02812B', 'MIRDTLM', 'MIRDTLM.MI_DT');
INSERT INTO ZZUSQLD (USQL_CODE, ORDINAL, NAME, TABLE_NAME, COLUMN_NAME) VALUES
  ('QID02812B', 1, 'MI_NO', 'MIRDTLM', 'MI_NO'),
  ('QID02812B', 2, 'MI_DT', 'MIRDTLM', 'MI_DT'),
  ('QID02812B', 3, 'TRANS_WO_DT', 'MIRDTLM', 'TRANS_WO_DT'),
  ('QID02812B', 4, 'TRANS_WO_NO', 'MIRDTLM', 'TRANS_WO_NO'),
  ('QID02812B', 5, 'ITEM_NO', 'MIRDTLM', 'ITEM_NO'),
  ('QID02812B', 6, 'TRANS_UDFX1', 'MIRDTLM', 'TRANS_UDFX1'),
  ('QID02812B', 7, 'TRANS_UDFX3', 'MIRDTLM', 'TRANS_UDFX3'),
  ('QID02812B', 8, 'TRANS_UDFX4', 'MIRDTLM', 'TRANS_UDFX4'),
  ('QID02812B', 9, 'REFX_NO', 'MIRDTLM', 'REFX_NO'),
  ('QID02812B', 10, 'TRANS_RMK', 'MIRDTLM', 'TRANS_RMK');

INSERT INTO ZZTOOLBAR (BTNS_CODE, BTN_CLASS_CODE, BTN_CODE, CAPTION, ZZEventArgs, VERIFIED_ONLY, ORDINAL) VALUES
  ('BASIC', 'BASIC', 'FIRST', 'First', 'RETRIEVE;FIRST', 'N', 1),
  ('BASIC', 'BASIC', 'PREV', 'Previous', 'RETRIEVE;PREV', 'N', 2),
  ('BASIC', 'BASIC', 'NEXT', 'Next', 'RETRIEVE;NEXT', 'N', 3),
  ('BASIC', 'BASIC', 'LAST', 'Last', 'RETRIEVE;LAST', 'N', 4),
  ('BASIC', 'BASIC', 'LOOKUP', 'Look up', 'RETRIEVE;LOOKUP', 'N', 5),
  ('BASIC', 'BASIC', 'CANCEL', 'Cancel', 'RETRIEVE;CANCEL', 'N', 6),
  ('BASIC', 'BASIC', 'DEFAULT', 'Defaults', 'DEFAULT', 'N', 7),
  ('BASIC', 'BASIC', 'ADDNEW', 'Add', 'ADDNEW', 'N', 8),
  ('BASIC', 'BASIC', 'UPDATE', 'Update', 'UPDATE', 'Y', 9),
  ('BASIC', 'BASIC', 'DELETE', 'Delete', 'DELETE', 'Y', 10);

INSERT INTO ZZLIVE (LIVE_BLOCK, LOGON_ID, LOGON_LANG) VALUES ('LB0001', 'ADMIN', 'en');
INSERT INTO ZZDOCSRIGHT (UID_CODE, LOGON_ID, RIGHT_CODE) VALUES
  ('UID02812B', 'ADMIN', 'ACCESS'),
  ('UID02812B', 'ADMIN', 'ADDNEW'),
  ('UID02812B', 'ADMIN', 'UPDATE'),
  ('UID02812B', 'ADMIN', 'DELETE'),
  ('UID02812B', 'ADMIN', 'SECURITY_CODE');
