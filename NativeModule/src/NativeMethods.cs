internal partial class NativeMethods {
  /// <summary>
  /// Releases the vector by passing it to ied; the element-range and buffer release methods below
  /// have empty bodies, so no other step here frees the elements.
  /// </summary>
  internal static unsafe void ReleaseVector(std.bgh* self) {
    ied(self);
  }
  /// <summary>
  /// Vector iterators here are a single pointer in their first 8 bytes. Begin copies the vector's
  /// first 8 bytes (its first-element pointer) into result and returns result, so the caller owns
  /// the iterator storage.
  /// </summary>
  internal static unsafe std.bhm* VectorBegin(std.bgh* self, std.bhm* result) {
    *(long*)result = *(long*)self;
    return result;
  }
  internal static unsafe std.pu* IteratorGet(std.bhn* self) {
    return (std.pu*)*(long*)self;
  }
  /// <summary>
  /// Iterators compare equal only when they hold the same address. Two iterators into different
  /// vectors are equal only if the addresses match.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqual(std.bhn* self, std.bhn* _Right) {
    return *(long*)self != *(long*)_Right;
  }
  internal static unsafe std.rc* AllocatorSelf(std.rc* self) {
    return self;
  }
  internal static unsafe void VectorDestroyRange(std.bgh* self, std.pu* first, std.pu* last) {
  }
  internal static unsafe void ReleaseBuffer(std.bhq* self) {
  }
  internal static unsafe std.bho* AllocatorInit(std.bho* self) {
    return self;
  }
  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe std.bho* AllocatorInit(std.bho* self, std.bho* other) {
    return self;
  }
  internal static unsafe std.pu* IteratorValue(std.bhn* self) {
    return (std.pu*)*(long*)self;
  }
  /// <summary>
  /// Advances the stored pointer by 40 bytes, so one step moves past one 40-byte element. For
  /// example, 0x1000 becomes 0x1028.
  /// </summary>
  internal static unsafe std.bhn* IteratorIncrement(std.bhn* self) {
    *(long*)self = *(long*)self + 40L;
    return self;
  }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IteratorEqual(std.bhn* self, std.bhn* _Right) {
    return *(long*)self == *(long*)_Right;
  }
  internal static unsafe std.bhm* ConstIteratorInit(std.bhm* self, std.pu* _Parg, std._Container_base0* _Pvector) {
    *(long*)self = (long)_Parg;
    return self;
  }
  /// <summary>
  /// Assigns the whole of _Right by passing offset 0 and a count of ulong.MaxValue to gat. The
  /// copy-assign variant below does the same.
  /// </summary>
  internal static unsafe std.qf* StringAssign(std.qf* self, std.qf* _Right) {
    return gat(self, _Right, 0UL, ulong.MaxValue);
  }
  internal static unsafe std.rc* StringGetAllocator(std.qf* self, std.rc* allocator) {
    return allocator;
  }
  /// <summary>
  /// The value is the largest whole number of 40-byte elements that fits in 2^64 - 1 bytes,
  /// matching the 40-byte step in IteratorIncrement. AllocatorMaxSize returns the same limit.
  /// </summary>
  internal static unsafe ulong VectorMaxSize(std.bgh* self) {
    return 461168601842738790UL;
  }
  /// <summary>
  /// Frees the whole block with delete; the element count argument is ignored.
  /// </summary>
  internal static unsafe void AllocatorDeallocate(std.bho* self, std.pu* _Ptr, ulong __unnamed001) {
    delete((void*)_Ptr);
  }
  internal static unsafe std.bhn* IteratorInit(std.bhn* self, std.pu* _Parg, std._Container_base0* _Pvector) {
    *(long*)self = (long)_Parg;
    return self;
  }
  internal static unsafe void IteratorRelease(std.bhn* self, std.bhn* other) {
  }
  internal static unsafe std.qf* StringAssignCopy(std.qf* self, std.qf* _Right) {
    return gat(self, _Right, 0UL, ulong.MaxValue);
  }
  internal static unsafe ulong AllocatorMaxSize(std.bho* self) {
    return 461168601842738790UL;
  }
  internal static unsafe std.rc* ForwardAllocator(std.rc* _Arg) {
    return _Arg;
  }
  internal static unsafe std.qf* ForwardString(std.qf* _Arg) {
    return _Arg;
  }
  internal static unsafe std.pu* ForwardValue(std.pu* _Val) {
    return _Val;
  }
  /// <summary>
  /// These allocators carry no state: any two compare equal and never unequal. Memory from one can
  /// therefore be released through another.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool AllocatorNotEqual(std.rc* _Left, std.rc* _Right) {
    return false;
  }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool AllocatorEqual(std.rc* self, std.rc* other) {
    return true;
  }
  /// <summary>
  /// Passes a default iterator tag and 0 to ifp, which performs the copy into uninitialized memory
  /// at _Dest.
  /// </summary>
  internal static unsafe std.pu* UninitializedCopy(std.pu* _First, std.pu* _Last, std.pu* _Dest, std.bho* _Al) {
    std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
    return ifp(_First, _Last, _Dest, _Al, 0L, tag);
  }
  internal static unsafe std._Nonscalar_ptr_iterator_tag IteratorCategory(std.pu* first, std.pu* last) {
    std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
    return tag;
  }
  internal static unsafe std.pu* NullValue(std.pu* self) {
    return null;
  }
  /// <summary>
  /// Registers ihb with _atexit_m so it runs at module exit. The app, document and view
  /// registration methods below follow the same pattern with their own callbacks.
  /// </summary>
  internal static unsafe void RegisterUnitsPageCleanup() {
    _atexit_m((delegate*<void>)(&ihb));
  }
  internal static unsafe AFX_MSGMAP* UnitsPageGetMessageMap(CUnitsPage* self) {
    return ihh();
  }
  internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, sbyte* lpBuffer, uint nSize, sbyte** Arguments) {
    return FormatMessageA(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
  }
  internal static unsafe int GetClassName(HWND__* hWnd, sbyte* lpClassName, int nMaxCount) {
    return GetClassNameA(hWnd, lpClassName, nMaxCount);
  }
  /// <summary>
  /// The CRect is reinterpreted as a tagRECT and receives the intersection of the two input
  /// rectangles. The result is IntersectRect's return value.
  /// </summary>
  internal static unsafe int RectIntersect(CRect* self, tagRECT* lpRect1, tagRECT* lpRect2) {
    return IntersectRect((tagRECT*)self, lpRect1, lpRect2);
  }
  internal static unsafe void ExceptionRelease(CException* self) {
  }
  /// <summary>
  /// Reads nCount bytes through jib and treats any shorter count as an error.
  /// </summary>
  internal static unsafe void ArchiveEnsureRead(CArchive* self, void* lpBuf, uint nCount) {
    uint num = jib(self, lpBuf, nCount);
    // A short read, such as 10 of 16 requested bytes, raises an archive exception with cause 3
    // instead of returning a partial buffer.
    if (num != nCount) {
      AfxThrowArchiveException(3, 0L);
    }
  }
  internal static unsafe void RegisterAppCleanup() {
    _atexit_m((delegate*<void>)(&iiw));
  }
  /// <summary>
  /// Flags are 0 and the handle is null. AppGetTimeout returns a fixed 5000.
  /// </summary>
  internal static unsafe uint AppGetFlags(CWinApp* self) {
    return 0U;
  }
  internal static unsafe void* AppGetNullHandle(CWinApp* self) {
    return null;
  }
  internal static unsafe uint AppGetTimeout(CWinApp* self) {
    return 5000U;
  }
  internal static unsafe void CommandLineInfoConstruct(CWordPadCommandLineInfo* self) {
    jji((CCommandLineInfo*)self);
  }
  /// <summary>
  /// Construction only zeroes the first 8 bytes of the key; KeyDestruct hands the key to hef.
  /// </summary>
  internal static unsafe CKey* KeyConstruct(CKey* self) {
    *(long*)self = 0L;
    return self;
  }
  internal static unsafe void KeyDestruct(CKey* self) {
    hef(self);
  }
  /// <summary>
  /// memchr compares the byte as an unsigned char. The result is a pointer to the first match
  /// within _Count bytes, or null if there is none.
  /// </summary>
  internal static unsafe sbyte* FindChar(sbyte* _First, ulong _Count, sbyte* _Ch) {
    return (sbyte*)memchr(_First, (int)(*_Ch), _Count);
  }
  /// <summary>
  /// A null lpv throws an invalid-argument exception before the cast. Otherwise the pointer is
  /// treated as the app object and passed to ili, and the procedure returns 0.
  /// </summary>
  internal static unsafe uint AppThreadProc(void* lpv) {
    if (lpv == null) {
      AfxThrowInvalidArgException();
    }
    ili((CWordPadApp*)lpv);
    return 0U;
  }
  internal static unsafe AFX_MSGMAP* AppGetMessageMap(CWordPadApp* self) {
    return ijz();
  }
  internal static unsafe void TemplateServerDestruct(COleTemplateServer* self) {
    jjf((COleObjectFactory*)self);
  }
  internal static unsafe int AppExecuteCommand(CWordPadApp* self, sbyte* lpszCommand) {
    return 0;
  }
  /// <summary>
  /// Only command 3 is rewritten, to 11, before forwarding to jir. All other commands and dwData
  /// pass through unchanged.
  /// </summary>
  internal static unsafe void AppWinHelp(CWordPadApp* self, uint dwData, uint nCmd) {
    if (nCmd == 3U) {
      nCmd = 11U;
    }
    jir((CWinApp*)self, dwData, nCmd);
  }
  /// <summary>
  /// The buffer pointer is the first 8 bytes of the object.
  /// </summary>
  internal static unsafe sbyte* GetBuffer(ATL.bla* self) {
    return (sbyte*)*(long*)self;
  }
  /// <summary>
  /// Memory is released with free only when pBuff is not the caller's fixed buffer. So a string
  /// that never outgrew its inline storage is not freed. nFixedBufferLength is not used.
  /// </summary>
  internal static unsafe void FreeBuffer(sbyte* pBuff, sbyte* pszFixedBuffer, int nFixedBufferLength) {
    if (pBuff != pszFixedBuffer) {
      free(pBuff);
    }
  }
  internal static unsafe void RegisterDocCleanup() {
    _atexit_m((delegate*<void>)(&inq));
  }
  internal static unsafe void DocumentNoOp1(CDocument* self) {
  }
  internal static unsafe void DocumentNoOp2(CDocument* self) {
  }
  internal static unsafe void DocumentNoOp3(CDocument* self) {
  }
  internal static unsafe void DocumentNoOp4(CDocument* self) {
  }
  internal static unsafe void DocumentNoOp5(CDocument* self) {
  }
  internal static unsafe void DocumentNoOp6(CDocument* self) {
  }
  internal static unsafe void RichEditDocDestruct(CRichEditDoc* self) {
    jjw((COleServerDoc*)self);
  }
  /// <summary>
  /// Allocates 680 bytes and runs the document constructor ipc on them. If allocation returns null,
  /// the result is null and no constructor runs.
  /// </summary>
  internal static unsafe CObject* CreateDocument() {
    ulong size = 680UL;
    CWordPadDoc* ptr = (CWordPadDoc*)@new(size);
    bool flag = false;
    CWordPadDoc* result;
    try {
      if (ptr == null) {
        result = null;
        flag = true;
      } else {
        result = ipc(ptr);
        flag = true;
      }
    } finally {
      // flag is set only after the constructor returns or the null case is taken. If ipc throws,
      // flag stays false and the raw block is released through fvh before the exception continues.
      if (!flag) {
        ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fvh), (void*)ptr);
      }
    }
    return (CObject*)result;
  }
  internal static unsafe CRuntimeClass* DocumentRuntimeClass() {
    return jjz();
  }
  internal static unsafe AFX_MSGMAP* DocumentGetMessageMap(CWordPadDoc* self) {
    return ipb();
  }
  internal static unsafe void DocumentDestruct(CWordPadDoc* self) {
    jjw((COleServerDoc*)self);
  }
  /// <summary>
  /// Same allocate-then-construct pattern with a 240-byte block. ggj receives the new item, preo
  /// and the owning document.
  /// </summary>
  internal static unsafe CRichEditCntrItem* CreateClientItem(CWordPadDoc* self, _reobject* preo) {
    ulong size = 240UL;
    CWordPadCntrItem* ptr = (CWordPadCntrItem*)@new(size);
    bool flag = false;
    CWordPadCntrItem* result;
    try {
      if (ptr == null) {
        result = null;
        flag = true;
      } else {
        result = ggj(ptr, preo, self);
        flag = true;
      }
    } finally {
      if (!flag) {
        ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fvh), (void*)ptr);
      }
    }
    return (CRichEditCntrItem*)result;
  }
  /// <summary>
  /// Same pattern with a 240-byte block; hys is called with the document and the fixed arguments 0
  /// and -1.
  /// </summary>
  internal static unsafe COleServerItem* CreateServerItem(CWordPadDoc* self) {
    ulong size = 240UL;
    CEmbeddedItem* ptr = (CEmbeddedItem*)@new(size);
    bool flag = false;
    CEmbeddedItem* result;
    try {
      if (ptr == null) {
        result = null;
        flag = true;
      } else {
        result = hys(ptr, self, 0, -1);
        flag = true;
      }
    } finally {
      if (!flag) {
        ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fvh), (void*)ptr);
      }
    }
    return (COleServerItem*)result;
  }
  /// <summary>
  /// Only when nCode is 0 is command 32811 routed as 57872. All other IDs and codes go to the base
  /// handler unchanged.
  /// </summary>
  internal static unsafe int DocumentOnCmdMsg(CWordPadDoc* self, uint nID, int nCode, void* pExtra, AFX_CMDHANDLERINFO* pHandlerInfo) {
    if (nCode == 0) {
      if (nID == 32811U) {
        nID = 57872U;
      }
    }
    return jjo((COleDocument*)self, nID, nCode, pExtra, pHandlerInfo);
  }
  internal static unsafe int GuidEquals(_GUID* guidOne, _GUID* guidOther) {
    return IsEqualGUID(guidOne, guidOther);
  }
  internal static unsafe void RegisterViewCleanup() {
    _atexit_m((delegate*<void>)(&irm));
  }
  /// <summary>
  /// Only the low 16 bits of the ID are kept, so 0x10005 becomes 5. That value serves both as the
  /// ID for finding the resource module and as the ID passed to LoadMenuW.
  /// </summary>
  internal static unsafe int MenuLoad(CMenu* self, uint nIDResource) {
    long nIDResource2 = (long)((ulong)((ushort)nIDResource));
    return jcp(self, LoadMenuW(AfxFindResourceHandle(nIDResource2, 4L), nIDResource2));
  }
  /// <summary>
  /// These handlers ignore their arguments and forward to jba. OnCreate returns jba's result as an
  /// int.
  /// </summary>
  internal static unsafe int WindowOnCreate(CWnd* self) {
    return (int)jba(self);
  }
  internal static unsafe void WindowOnSize(CWnd* self, uint nType, int cx, int cy) {
    jba(self);
  }
  internal static unsafe void WindowOnFocus(CWnd* self, CWnd* pFocusWnd) {
    jba(self);
  }
  internal static unsafe void WindowOnTimer(CWnd* self, ulong nIDEvent) {
    jba(self);
  }
  internal static unsafe void DataObjectDestruct(COleDataObject* self) {
    jlu(self);
  }
  /// <summary>
  /// Writes 156 into the first 4 bytes of the structure and leaves the remaining bytes untouched.
  /// </summary>
  internal static unsafe CParaFormat* ParaFormatInit(CParaFormat* self) {
    *(int*)self = 156;
    return self;
  }
  /// <summary>
  /// Same allocate-then-construct pattern as CreateDocument, using a 1040-byte block and the
  /// constructor isx.
  /// </summary>
  internal static unsafe CObject* CreateView() {
    ulong size = 1040UL;
    CWordPadView* ptr = (CWordPadView*)@new(size);
    bool flag = false;
    CWordPadView* result;
    try {
      if (ptr == null) {
        result = null;
        flag = true;
      } else {
        result = isx(ptr);
        flag = true;
      }
    } finally {
      if (!flag) {
        ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fvh), (void*)ptr);
      }
    }
    return (CObject*)result;
  }
  internal static unsafe CRuntimeClass* ViewRuntimeClass() {
    return jkk();
  }
  internal static unsafe AFX_MSGMAP* ViewGetMessageMap(CWordPadView* self) {
    return isw();
  }
  internal static unsafe int ViewPreparePrinting(CWordPadView* self, CPrintInfo* pInfo) {
    return jlw((CView*)self, pInfo);
  }
  /// <summary>
  /// Rounds to the nearest multiple of 10, with halves moving away from zero.
  /// </summary>
  internal static int roundleast(int n) {
    // num is the signed remainder, since C# division truncates toward zero. For 27: num 7, n 20,
    // then 30. For 23: 20. For -27: n / 10 is -2, num -7, n -20, then -30.
    int num = n - n / 10 * 10;
    n -= num;
    if (num >= 5) {
      n += 10;
    } else if (num <= -5) {
      n += -10;
    }
    return n;
  }
  internal static unsafe void ViewApplyText(CWordPadView* self, sbyte* text) {
    jkr((CRichEditView*)self, text);
  }
  internal static unsafe void ViewApplyCommand(CWordPadView* self, uint nID) {
    jlc((CRichEditView*)self, gim(nID));
  }
  internal static unsafe void ViewRefresh(CWordPadView* self) {
    itf(self);
  }
  /// <summary>
  /// Starts from the window GetWindow returns for hWndParent with flag 5 and advances with flag 2
  /// until null. The walk recurses into each window it visits, so every nested level is reached.
  /// </summary>
  internal static unsafe void NotifyChildrenOfFocus(HWND__* hWndParent, HWND__* hWndFocus) {
    HWND__* ptr = GetWindow(hWndParent, 5U);
    while (ptr != null) {
      // The focus window itself is skipped, and so is everything beneath it. Every other window
      // gets message 785 with hWndFocus as wParam before its own descendants are visited.
      if (ptr != hWndFocus) {
        SendMessageA(ptr, 785U, hWndFocus, 0L);
        NotifyChildrenOfFocus(ptr, hWndFocus);
      }
      ptr = GetWindow(ptr, 2U);
    }
  }
  /// <summary>
  /// Uses the same flag-5/flag-2 walk, depth first. It returns 1 at the first window whose reply to
  /// message 783 is nonzero, and 0 if every window in the tree replies 0. When hWndParent has
  /// nothing under it, the result is 0.
  /// </summary>
  internal static unsafe int AnyChildHandlesMessage(HWND__* hWndParent) {
    HWND__* ptr = GetWindow(hWndParent, 5U);
    while (ptr != null) {
      if (SendMessageA(ptr, 783U, 0UL, 0L) != 0L) {
        return 1;
      }
      if (AnyChildHandlesMessage(ptr) != 0) {
        return 1;
      }
      ptr = GetWindow(ptr, 2U);
    }
    return 0;
  }
  internal static unsafe void ViewOnNotify(CWordPadView* self, tagNMHDR* header, long* result) {
    jaz((CWnd*)self);
  }
  internal static unsafe void BoolStructNoOp(std._Bool_struct* self) {
  }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IntEquals(int* _Left, int* _Right) {
    return *_Left == *_Right;
  }
  internal static int InvalidIndex() {
    return -1;
  }
  /// <summary>
  /// int values are sign-extended to long, so -1 stays -1. uint values are zero-extended to ulong,
  /// so 4294967295 stays positive. The Continued overloads widen the same way but call ivg.
  /// </summary>
  internal static unsafe void LogValue(log_spool* self, std.pu* message, int number) {
    ivd(self, message, (long)number);
  }
  internal static unsafe void LogValue(log_spool* self, std.pu* message, uint number) {
    ivd(self, message, (ulong)number);
  }
  internal static unsafe void LogValueContinued(log_spool* self, std.pu* message, int number) {
    ivg(self, message, (long)number);
  }
  internal static unsafe void LogValueContinued(log_spool* self, std.pu* message, uint number) {
    ivg(self, message, (ulong)number);
  }
  /// <summary>
  /// List iterators also hold one pointer in their first 8 bytes. Begin copies the list's first 8
  /// bytes into result.
  /// </summary>
  internal static unsafe std.bqm* ListBegin(std.bql* self, std.bqm* result) {
    *(long*)result = *(long*)self;
    return result;
  }
  /// <summary>
  /// The log entry starts 16 bytes past the node address, so a node at 0x2000 yields its entry at
  /// 0x2010. ListNodeValue and ListNodeConstValue use the same offset.
  /// </summary>
  internal static unsafe log_spool.log_entry* ListIteratorValue(std.bqj* self) {
    return (log_spool.log_entry*)(*(long*)self + 16L);
  }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool ListIteratorNotEqual(std.bqj* self, std.bqj* _Right) {
    return *(long*)self != *(long*)_Right;
  }
  internal static unsafe void ListTidy(std.bql* self) {
    iwv(self);
  }
  /// <summary>
  /// Deletes the block whose address is stored in the first 8 bytes of self.
  /// </summary>
  internal static unsafe void ListFreeHead(std.bqr* self) {
    delete((void*)*(long*)self);
  }
  /// <summary>
  /// A node's next-pointer field is at offset 0, so the node address itself is returned as the
  /// address of that field.
  /// </summary>
  internal static unsafe std.bqs._Node** NodeNextPointer(std.bqs._Node* _Pnode) {
    return (std.bqs._Node**)_Pnode;
  }
  internal static unsafe std.bqo* NodeAllocatorInit(std.bqo* self) {
    return self;
  }
  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe std.bqo* NodeAllocatorInit(std.bqo* self, std.bqo* other) {
    return self;
  }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool ListIteratorEqual(std.bqj* self, std.bqj* _Right) {
    return *(long*)self == *(long*)_Right;
  }
  internal static unsafe std.bqm* ListConstIteratorInit(std.bqm* self, std.bqs._Node* _Pnode, std.bqr* _Plist) {
    *(long*)self = (long)_Pnode;
    return self;
  }
  internal static unsafe std.bqs* ListStorageInit(std.bqs* self, std.bqo* _Al) {
    return self;
  }
  internal static unsafe void NodeDeallocate(std.bqt* self, std.bqs._Node* _Ptr, ulong __unnamed001) {
    delete((void*)_Ptr);
  }
  /// <summary>
  /// Maps the mode bits one by one. Bit 1 clear adds 4, bit 2 clear adds 2, bit 8 adds 8, and bit 4
  /// adds 16. Examples: mode 0 gives 6, mode 1 gives 2, mode 3 gives 0, and mode 11 gives 8.
  /// </summary>
  internal static unsafe int TranslateOpenMode(std.bqn* self, int _Mode) {
    int num = 0;
    if ((_Mode & 1) == 0) {
      num = 4;
    }
    if ((_Mode & 2) == 0) {
      num |= 2;
    }
    if ((_Mode & 8) != 0) {
      num |= 8;
    }
    if ((_Mode & 4) != 0) {
      num |= 16;
    }
    return num;
  }
  internal static unsafe std.bqj* ListIteratorInit(std.bqj* self, std.bqs._Node* _Pnode, std.bqr* _Plist) {
    *(long*)self = (long)_Pnode;
    return self;
  }
  internal static unsafe std.bqs._Node* ListUncheckedNode(std.bqu* self) {
    return (std.bqs._Node*)*(long*)self;
  }
  /// <summary>
  /// NodeAllocatorMaxSize returns this same node-count limit.
  /// </summary>
  internal static unsafe ulong ListMaxSize(std.bql* self) {
    return 144115188075855871UL;
  }
  internal static unsafe std.bqu* ListUncheckedInit(std.bqu* self, std.bqs._Node* _Pnode, std.bqr* _Plist) {
    *(long*)self = (long)_Pnode;
    return self;
  }
  internal static unsafe ulong NodeAllocatorMaxSize(std.bqo* self) {
    return 144115188075855871UL;
  }
  internal static unsafe log_spool.log_entry* ForwardEntry(log_spool.log_entry* _Arg) {
    return _Arg;
  }
  internal static unsafe log_spool.log_entry* ForwardEntryValue(log_spool.log_entry* _Val) {
    return _Val;
  }
  /// <summary>
  /// Copy-constructs the entry at _Pdest from _Src with iuy. A null destination does nothing. The
  /// other entry-placing methods below use the same pattern.
  /// </summary>
  internal static unsafe void ConstructEntry(std.bqo* _Alval, log_spool.log_entry* _Pdest, log_spool.log_entry* _Src) {
    bool flag = false;
    try {
      if (_Pdest == null) {
        flag = true;
      } else {
        iuy(_Pdest, _Src);
        flag = true;
      }
    } finally {
      // flag stays false only if iuy throws, and then the finally block passes _Pdest to delete
      // before the exception continues.
      if (!flag) {
        delete(_Pdest, _Pdest);
      }
    }
  }
  internal static unsafe std.bqt* NodeAllocatorCopy(std.bqt* self, std.bqo* other) {
    return self;
  }
  /// <summary>
  /// Inserts the whole of _Right at _Off, using offset 0 and count ulong.MaxValue into _Right.
  /// </summary>
  internal static unsafe std.pu* StringInsert(std.pu* self, ulong _Off, std.pu* _Right) {
    return gaj(self, _Off, _Right, 0UL, ulong.MaxValue);
  }
  internal static unsafe void AllocatorConstructEntry(std.bqo* self, log_spool.log_entry* _Ptr, log_spool.log_entry* _Val) {
    bool flag = false;
    try {
      if (_Ptr == null) {
        flag = true;
      } else {
        iuy(_Ptr, _Val);
        flag = true;
      }
    } finally {
      if (!flag) {
        delete(_Ptr, _Ptr);
      }
    }
  }
  internal static unsafe std.pu* ForwardStringArg(std.pu* _Arg) {
    return _Arg;
  }
  internal static unsafe log_spool.log_entry* ForwardEntryArg(log_spool.log_entry* _Arg) {
    return _Arg;
  }
  internal static unsafe void PlaceEntry(log_spool.log_entry* _Ptr, log_spool.log_entry* _Val) {
    bool flag = false;
    try {
      if (_Ptr == null) {
        flag = true;
      } else {
        iuy(_Ptr, _Val);
        flag = true;
      }
    } finally {
      if (!flag) {
        delete(_Ptr, _Ptr);
      }
    }
  }
  internal static unsafe void ConstructEntryCopy(std.bqo* _Alval, log_spool.log_entry* _Pdest, log_spool.log_entry* _Src) {
    bool flag = false;
    try {
      if (_Pdest == null) {
        flag = true;
      } else {
        iuy(_Pdest, _Src);
        flag = true;
      }
    } finally {
      if (!flag) {
        delete(_Pdest, _Pdest);
      }
    }
  }
  internal static unsafe void AllocatorPlaceEntry(std.bqo* self, log_spool.log_entry* _Ptr, log_spool.log_entry* _Val) {
    bool flag = false;
    try {
      if (_Ptr == null) {
        flag = true;
      } else {
        iuy(_Ptr, _Val);
        flag = true;
      }
    } finally {
      if (!flag) {
        delete(_Ptr, _Ptr);
      }
    }
  }
  /// <summary>
  /// Returns the list's first 8 bytes as an iterator, like the overload above it but with a
  /// different iterator type.
  /// </summary>
  internal static unsafe std.bqj* ListBegin(std.bql* self, std.bqj* result) {
    *(long*)result = *(long*)self;
    return result;
  }
  internal static unsafe log_spool.log_entry* ListNodeValue(std.bqu* self) {
    return (log_spool.log_entry*)(*(long*)self + 16L);
  }
  internal static unsafe log_spool.log_entry* ListNodeConstValue(std.bqu* self) {
    return (log_spool.log_entry*)(*(long*)self + 16L);
  }
  /// <summary>
  /// uint.MaxValue marks "not in DllMain". Any other value of __native_dllmain_reason means a
  /// DllMain call is under way.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool IsInDllMain() {
    return __native_dllmain_reason != uint.MaxValue;
  }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool IsInProcessAttach() {
    return __native_dllmain_reason == 1U;
  }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool IsInProcessDetach() {
    return __native_dllmain_reason == 0U;
  }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool IsInVcclrit() {
    return __native_vcclrit_reason != uint.MaxValue;
  }
  /// <summary>
  /// Returns false only when all of these hold: a DllMain call is in progress, the reason is 1 or
  /// 0, and __native_vcclrit_reason is uint.MaxValue. For example, reason 1 with no vcclrit value
  /// gives false.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool IsSafeForManagedCode() {
    return !IsInDllMain() || IsInVcclrit() || (!IsInProcessAttach() && !IsInProcessDetach());
  }
  /// <summary>
  /// Reports a failure that happened while cleaning up after a load failure. It keeps both the
  /// first exception and the one raised during cleanup.
  /// </summary>
  internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException) {
    throw new d.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
  }
  internal static void ThrowModuleLoadException(string errorMessage) {
    throw new d.ModuleLoadException(errorMessage);
  }
  internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException) {
    throw new d.ModuleLoadException(errorMessage, innerException);
  }
  internal static void RegisterModuleUninitializer(System.EventHandler handler) {
    d.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
  }
  /// <summary>
  /// Ignores the cookie and always returns 0.
  /// </summary>
  [System.Security.SecuritySafeCritical]
  internal static unsafe int KeepAliveCallback(void* cookie) {
    System.GC.KeepAlive(int.MaxValue);
    return 0;
  }
  /// <summary>
  /// Initialization is needed when iyt holds and fod is false. It is also needed when iyu holds,
  /// fog is false and the native startup state is still uninitialized.
  /// </summary>
  [System.Security.SecuritySafeCritical]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool IsInitializationNeeded() {
    return (iyt() && !fod) || (iyu() && !fog && __native_startup_state == __enative_startup_state.__uninitialized);
  }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool IsInitialized() {
    return fof;
  }
  /// <summary>
  /// These reset the module's static flags and progress markers to zero, false or None.
  /// </summary>
  internal static void ClearEnteredFlag() {
    fob = 0;
  }
  internal static void ClearExitedFlag() {
    fnz = 0;
  }
  internal static void ClearInitializedFlag() {
    fnq = false;
  }
  internal static void ResetProgressA() {
    fno = d.Progress.State.None;
  }
  internal static void ResetProgressB() {
    fnw = d.Progress.State.None;
  }
  internal static void ResetProgressC() {
    foe = d.Progress.State.None;
  }
  internal static void ResetProgressD() {
    fnt = d.Progress.State.None;
  }
  /// <summary>
  /// Records a stage-specific message in the handle, so a later load failure can report which step
  /// was running, and then runs iyx.
  /// </summary>
  [System.Security.SecurityCritical]
  internal static unsafe void InitializeDefaultDomain(d.LanguageSupport* self) {
    HandleSetTarget((bro*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    iyx();
  }
  [System.Security.SecurityCritical]
  [System.Diagnostics.DebuggerStepThrough]
  internal static unsafe void RegisterUnloadEvents(d.LanguageSupport* self) {
    HandleSetTarget((bro*)self, "The C++ module failed to load during registration for the unload events.\n");
    RegisterModuleUninitializer(new System.EventHandler(OnDomainUnload));
  }
  [System.Security.SecurityCritical]
  internal static void InvokeAppExitCallback() {
    _app_exit_callback();
  }
  /// <summary>
  /// Runs the exit callback and clears fod and fog. Only when fop is set does it also call _cexit,
  /// reset the native startup state and clear fop.
  /// </summary>
  [System.Security.SecurityCritical]
  internal static unsafe int OnDefaultDomainExit(void* cookie) {
    _exit_callback();
    fod = false;
    // The fop check means the C runtime is torn down at most once, and only if fop was set.
    if (fop) {
      _cexit();
      __native_startup_state = __enative_startup_state.__uninitialized;
      fop = false;
    }
    fog = false;
    return 0;
  }
  /// <summary>
  /// Does nothing unless fob is nonzero.
  /// </summary>
  [System.Security.SecurityCritical]
  [System.Runtime.ConstrainedExecution.PrePrepareMethod]
  [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
  internal static void OnDomainUnload(object source, System.EventArgs arguments) {
    if (fob != 0) {
      // Exchange returns the previous value of fnz. Only the first call that sets it to 1 goes on,
      // so repeated unload events run the callbacks once.
      int num = System.Threading.Interlocked.Exchange(ref fnz, 1);
      if (num == 0) {
        // The app exit callback always runs here. izo runs only when this decrement brings the
        // domain count to zero, which means the last domain is leaving.
        bool flag = System.Threading.Interlocked.Decrement(ref domainReferenceCount) == 0;
        InvokeAppExitCallback();
        if (flag) {
          izo();
        }
      }
    }
  }
  /// <summary>
  /// Undoes the reference taken during initialization, using the same decrement, callback and
  /// last-domain izo steps as OnDomainUnload. Any exception raised here is wrapped together with
  /// the original one.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [System.Security.SecurityCritical]
  [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
  internal static unsafe void CleanupOnLoadFailure(d.LanguageSupport* self, System.Exception innerException) {
    try {
      bool flag = System.Threading.Interlocked.Decrement(ref domainReferenceCount) == 0;
      InvokeAppExitCallback();
      if (flag) {
        izo();
      }
    } catch (System.Exception nestedException) {
      ThrowNestedModuleLoadException(innerException, nestedException);
    }
  }
  [System.Security.SecurityCritical]
  internal static unsafe d.LanguageSupport* LanguageSupportConstruct(d.LanguageSupport* self) {
    HandleAlloc((bro*)self);
    return self;
  }
  [System.Security.SecurityCritical]
  internal static unsafe void LanguageSupportDestruct(d.LanguageSupport* self) {
    HandleFree((bro*)self);
  }
  /// <summary>
  /// Initializes the module and turns any failure into a module-load exception carrying the message
  /// currently held in the handle.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
  [System.Security.SecurityCritical]
  internal static unsafe void LanguageSupportInitialize(d.LanguageSupport* self) {
    bool flag = false;
    System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
    try {
      // The generic message is stored first, so a failure anywhere in izl is reported with at
      // least this text.
      HandleSetTarget((bro*)self, "The C++ module failed to load.\n");
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      // The increment sits in the finally of an empty try, so it cannot be cut off partway. flag
      // records that it happened.
      try {
      } finally {
        System.Threading.Interlocked.Increment(ref domainReferenceCount);
        flag = true;
      }
      izl(self);
    } catch (System.Exception innerException) {
      // The domain count is decremented only if it was actually incremented. Then the error is
      // rethrown with the handle's current message.
      if (flag) {
        CleanupOnLoadFailure(self, innerException);
      }
      ThrowModuleLoadException(HandleGetTarget((bro*)self), innerException);
    }
  }
  /// <summary>
  /// Allocates a GCHandle with no target and stores its value in the first 8 bytes. This must run
  /// before HandleSetTarget, HandleGetTarget or HandleFree use that slot.
  /// </summary>
  [System.Security.SecuritySafeCritical]
  [System.Diagnostics.DebuggerStepThrough]
  internal static unsafe bro* HandleAlloc(bro* self) {
    *(long*)self = (long)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
    return self;
  }
  /// <summary>
  /// Frees the handle and zeroes the slot, so the stored value can no longer be turned back into a
  /// handle.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [System.Security.SecurityCritical]
  internal static unsafe void HandleFree(bro* self) {
    System.IntPtr o = new System.IntPtr(*(long*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)o;
    handle.Free();
    *(long*)self = 0L;
  }
  /// <summary>
  /// Replaces the handle's target with the given string, overwriting any earlier message.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [System.Security.SecurityCritical]
  internal static unsafe bro* HandleSetTarget(bro* self, string t) {
    System.IntPtr o = new System.IntPtr(*(long*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)o;
    handle.Target = t;
    return self;
  }
  /// <summary>
  /// The cast to string throws if the target is some other type; a null target returns null.
  /// </summary>
  [System.Security.SecuritySafeCritical]
  internal static unsafe string HandleGetTarget(bro* self) {
    System.IntPtr o = new System.IntPtr(*(long*)self);
    return (string)((System.Runtime.InteropServices.GCHandle)o).Target;
  }
  /// <summary>
  /// Rebuilds the GCHandle from the stored pointer and returns it boxed, or returns null when no
  /// handle is stored.
  /// </summary>
  [System.Security.SecurityCritical]
  [System.Diagnostics.DebuggerStepThrough]
  internal static unsafe System.ValueType GetLockHandle() {
    if (lockHandle != null) {
      return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(lockHandle));
    }
    return null;
  }
  [System.Diagnostics.DebuggerStepThrough]
  [System.Security.SecurityCritical]
  internal static unsafe void SetLockObject(object value) {
    // The stored handle is cleared before StoreLockObject so the old value is not left in place
    // while the new object is stored.
    lockHandle = null;
    StoreLockObject(value);
  }
  [System.Security.SecuritySafeCritical]
  [System.Diagnostics.DebuggerStepThrough]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool IsLockInitialized() {
    return GetLockObject() != null;
  }
  /// <summary>
  /// On the first call, or after DestroyLock, a new lock object is created and the count is reset
  /// before the increment. The first call therefore leaves the count at 1.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [System.Security.SecurityCritical]
  internal static void AddLockReference() {
    if (!IsLockInitialized()) {
      SetLockObject(new object());
      lockReferenceCount = 0;
    }
    lockReferenceCount = lockReferenceCount + 1;
  }
  [System.Diagnostics.DebuggerStepThrough]
  [System.Security.SecurityCritical]
  internal static void ReleaseLockReference() {
    // When the count reaches zero, DestroyLock runs. AddLockReference then creates a new lock
    // object on its next call.
    lockReferenceCount = lockReferenceCount - 1;
    if (lockReferenceCount == 0) {
      DestroyLock();
    }
  }
  /// <summary>
  /// Monitor.Enter throws if GetLockObject returns null, so the lock must have been created through
  /// AddLockReference first. ExitLock has the same requirement.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [System.Security.SecurityCritical]
  internal static void EnterLock() {
    System.Threading.Monitor.Enter(GetLockObject());
  }
  [System.Diagnostics.DebuggerStepThrough]
  [System.Security.SecurityCritical]
  internal static void ExitLock() {
    System.Threading.Monitor.Exit(GetLockObject());
  }
  /// <summary>
  /// Returns false without entering when no lock object exists. Otherwise it waits in EnterLock
  /// until the monitor is acquired and returns true.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [System.Security.SecurityCritical]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static bool TryEnterLock() {
    bool result = false;
    if (IsLockInitialized()) {
      EnterLock();
      result = true;
    }
    return result;
  }
}
