// libclang-mono: the bodies of the assembly's InternalCall methods, on Clang 14's C++ API.
// `this` of a wrapper class arrives as its MonoObject (its native pointer is read from the Handle
// property's backing field); `this` of a value type arrives as a pointer to its bytes. Value types
// cross by value in the managed layouts, strings as Mono strings.
#include <clang/AST/ASTContext.h>
#include <clang/AST/Attr.h>
#include <clang/AST/Decl.h>
#include <clang/AST/DeclObjC.h>
#include <clang/AST/Expr.h>
#include <clang/AST/ExprObjC.h>
#include <clang/AST/NestedNameSpecifier.h>
#include <clang/AST/Type.h>
#include <clang/Basic/Module.h>
#include <clang/Basic/SourceManager.h>
#include <clang/Frontend/ASTUnit.h>
#include <clang/Frontend/CompilerInstance.h>
#include <clang/Lex/Preprocessor.h>
#include <clang/Serialization/PCHContainerOperations.h>
#include <clang/Tooling/CompilationDatabase.h>
#include <clang/Tooling/Tooling.h>
#include <llvm/Support/raw_ostream.h>

#include <mono/metadata/appdomain.h>
#include <mono/metadata/class.h>
#include <mono/metadata/debug-helpers.h>
#include <mono/metadata/exception.h>
#include <mono/metadata/loader.h>
#include <mono/metadata/object.h>

#include <cstring>
#include <memory>
#include <mutex>
#include <string>
#include <unordered_map>
#include <vector>

using namespace clang;

namespace {

// ---- Marshalling helpers ----

void *HandleOf(MonoObject *obj) {
  static std::mutex lock;
  static std::unordered_map<MonoClass *, int> offsets;
  if (!obj)
    return nullptr;
  MonoClass *klass = mono_object_get_class(obj);
  int offset;
  {
    std::lock_guard<std::mutex> guard(lock);
    auto found = offsets.find(klass);
    if (found != offsets.end()) {
      offset = found->second;
    } else {
      MonoClassField *field = nullptr;
      for (MonoClass *k = klass; k && !field; k = mono_class_get_parent(k))
        field = mono_class_get_field_from_name(k, "<Handle>k__BackingField");
      offset = field ? (int)mono_field_get_offset(field) : -1;
      offsets[klass] = offset;
    }
  }
  return offset < 0 ? nullptr : *(void **)((char *)obj + offset);
}

template <typename T> T *Self(MonoObject *obj) { return static_cast<T *>(HandleOf(obj)); }

MonoString *Str(llvm::StringRef s) {
  return mono_string_new_len(mono_domain_get(), s.empty() ? "" : s.data(), (unsigned)s.size());
}

MonoString *StrOrNull(const char *s) { return s ? mono_string_new(mono_domain_get(), s) : nullptr; }

std::string Utf8(MonoString *s) {
  if (!s)
    return std::string();
  char *text = mono_string_to_utf8(s);
  std::string result(text);
  mono_free(text);
  return result;
}

// Managed value layouts.
struct MSourceRange { uint32_t begin, end; };
struct MFullSourceLoc { uint32_t loc; const SourceManager *sm; };
struct MPresumedLoc { const char *filename; uint32_t line, column, includeLoc; };

uint32_t Raw(SourceLocation loc) { return loc.getRawEncoding(); }
SourceLocation Loc(uint32_t raw) { return SourceLocation::getFromRawEncoding(raw); }
int32_t RawFID(FileID fid) { return (int32_t)fid.getHashValue(); }
FileID FID(int32_t raw) { FileID fid; std::memcpy(&fid, &raw, sizeof raw); return fid; }

// The managed NativeEnumerator: current and end bound the range, next and getValue walk it.
struct Iter;
typedef int (*IterNext)(Iter *);
typedef void *(*IterGetValue)(Iter *);
struct Iter { void *current, *end; IterNext next; IterGetValue getValue; };

int PtrArrayNext(Iter *it) {
  it->current = (char *)it->current + sizeof(void *);
  return it->current != it->end;
}
void *PtrArrayValue(Iter *it) { return *(void **)it->current; }

template <typename P> void PtrArray(Iter *it, P *const *begin, P *const *end) {
  it->current = (void *)begin;
  it->end = (void *)end;
  it->next = PtrArrayNext;
  it->getValue = PtrArrayValue;
}

int DeclChainNext(Iter *it) {
  it->current = static_cast<Decl *>(it->current)->getNextDeclInContext();
  return it->current != it->end;
}
void *CurrentValue(Iter *it) { return it->current; }

// ---- Callbacks into managed code ----

MonoMethod *FindMethod(MonoObject *obj, const char *description) {
  MonoMethodDesc *desc = mono_method_desc_new(description, true);
  MonoMethod *method = nullptr;
  for (MonoClass *k = mono_object_get_class(obj); k && !method; k = mono_class_get_parent(k))
    method = mono_method_desc_search_in_class(desc, k);
  mono_method_desc_free(desc);
  return method;
}

// Keeps every unit alive for the wrappers handed out; one driver run is allowed per process.
std::vector<std::unique_ptr<ASTUnit>> &Units() {
  static std::vector<std::unique_ptr<ASTUnit>> units;
  return units;
}

// ---- Driver and AstReader ----

int Run(MonoObject *self, MonoArray *args, MonoString *astOutputPath, MonoObject *&exception) {
  std::vector<std::string> storage;
  for (uintptr_t i = 0, n = mono_array_length(args); i < n; i++)
    storage.push_back(Utf8(mono_array_get(args, MonoString *, i)));
  std::vector<const char *> argv;
  for (auto &arg : storage)
    argv.push_back(arg.c_str());
  int argc = (int)argv.size();
  std::string error;
  auto database = tooling::FixedCompilationDatabase::loadFromCommandLine(argc, argv.data(), error);
  if (!database) {
    llvm::errs() << error;
    return 1;
  }
  std::vector<std::string> inputs(storage.begin() + 1, storage.begin() + argc);
  tooling::ClangTool tool(*database, inputs);
  std::vector<std::unique_ptr<ASTUnit>> units;
  int status = tool.buildASTs(units);
  MonoMethod *handler = FindMethod(self, "Clang.Driver:HandleTranslationUnit(intptr)");
  std::string output = Utf8(astOutputPath);
  for (auto &unit : units) {
    if (unit->getDiagnostics().hasErrorOccurred())
      status = 1;
    void *tu = unit->getASTContext().getTranslationUnitDecl();
    void *params[] = {&tu};
    mono_runtime_invoke(handler, self, params, &exception);
    if (!output.empty() && unit->Save(output))
      status = 1;
    Units().push_back(std::move(unit));
    if (exception)
      break;
  }
  return status;
}

// A managed exception from the handler is raised once Clang's objects are gone.
int Driver_RunInternal(MonoObject *self, MonoArray *args, MonoString *astOutputPath, MonoObject *) {
  MonoObject *exception = nullptr;
  int status = Run(self, args, astOutputPath, exception);
  if (exception)
    mono_raise_exception((MonoException *)exception);
  return status;
}

MonoBoolean AstReader_LoadInternal(MonoObject *self, MonoString *astPath) {
  void *context, *preprocessor;
  {
    auto unit = ASTUnit::LoadFromASTFile(Utf8(astPath), RawPCHContainerReader(), ASTUnit::LoadEverything,
                                         CompilerInstance::createDiagnostics(new DiagnosticOptions()),
                                         FileSystemOptions(), false, false, CaptureDiagsKind::None, true);
    if (!unit)
      return false;
    context = &unit->getASTContext();
    preprocessor = &unit->getPreprocessor();
    Units().push_back(std::move(unit));
  }
  MonoMethod *handler = FindMethod(self, "Clang.Ast.AstReader:HandleAstUnit(intptr,intptr)");
  void *params[] = {&context, &preprocessor};
  MonoObject *exception = nullptr;
  mono_runtime_invoke(handler, self, params, &exception);
  if (exception)
    mono_raise_exception((MonoException *)exception);
  return true;
}

// ---- Kinds ----

int Decl_GetKind(Decl *d) { return d->getKind(); }
int Type_GetTypeClass(Type *t) { return t->getTypeClass(); }
int Stmt_GetStmtClass(Stmt *s) { return s->getStmtClass(); }
int Attr_GetKind(Attr *a) { return a->getKind(); }

// ---- Declarations ----

void *Decl_GetTranslationUnitDecl(MonoObject *self) {
  return Self<Decl>(self)->getTranslationUnitDecl();
}
uint32_t Decl_GetLocation(MonoObject *self) { return Raw(Self<Decl>(self)->getLocation()); }
MSourceRange Decl_GetSourceRange(MonoObject *self) {
  SourceRange range = Self<Decl>(self)->getSourceRange();
  return {Raw(range.getBegin()), Raw(range.getEnd())};
}
MFullSourceLoc Decl_GetFullSourceLoc(MonoObject *self) {
  Decl *d = Self<Decl>(self);
  return {Raw(d->getLocation()), &d->getASTContext().getSourceManager()};
}
void *Decl_GetOwningModule(MonoObject *self) { return Self<Decl>(self)->getOwningModule(); }
void Decl_GetAttrs(MonoObject *self, Iter *it) {
  Decl *d = Self<Decl>(self);
  if (d->hasAttrs())
    PtrArray(it, d->getAttrs().begin(), d->getAttrs().end());
}
void *Decl_DeclContext_GetParent(MonoObject *self) {
  DeclContext *parent = Decl::castToDeclContext(Self<Decl>(self))->getParent();
  return parent ? Decl::castFromDeclContext(parent) : nullptr;
}
void Decl_DeclContext_GetDecls(MonoObject *self, Iter *it) {
  DeclContext *dc = Decl::castToDeclContext(Self<Decl>(self));
  it->current = dc->decls_empty() ? nullptr : *dc->decls_begin();
  it->end = nullptr;
  it->next = DeclChainNext;
  it->getValue = CurrentValue;
}
MonoString *NamedDecl_GetName(MonoObject *self) {
  NamedDecl *d = Self<NamedDecl>(self);
  return d->getDeclName().isEmpty() ? nullptr : Str(d->getNameAsString());
}
void *TranslationUnitDecl_GetAstContext(MonoObject *self) {
  return &Self<TranslationUnitDecl>(self)->getASTContext();
}

// ---- AstContext ----

void *AstContext_GetSourceManager(MonoObject *self) { return &Self<ASTContext>(self)->getSourceManager(); }
void *AstContext_GetTranslationUnitDecl(MonoObject *self) {
  return Self<ASTContext>(self)->getTranslationUnitDecl();
}
#define CTX_TYPE(Name, Getter) \
  void *AstContext_##Name(MonoObject *self) { return (void *)Self<ASTContext>(self)->Getter().getTypePtrOrNull(); }
CTX_TYPE(GetObjCInstanceType, getObjCInstanceType)
CTX_TYPE(GetObjCNSStringType, getObjCNSStringType)
CTX_TYPE(GetIntPtrType, getIntPtrType)
CTX_TYPE(GetUIntPtrType, getUIntPtrType)
CTX_TYPE(GetPointerDiffType, getPointerDiffType)
CTX_TYPE(GetSizeType, getSizeType)
CTX_TYPE(GetProcessIDType, getProcessIDType)
CTX_TYPE(GetIntMaxType, getIntMaxType)
CTX_TYPE(GetUIntMaxType, getUIntMaxType)
CTX_TYPE(GetWideCharType, getWideCharType)
void *AstContext_GetObjCIdDecl(MonoObject *self) { return Self<ASTContext>(self)->getObjCIdDecl(); }
void *AstContext_GetObjCSelDecl(MonoObject *self) { return Self<ASTContext>(self)->getObjCSelDecl(); }
void *AstContext_GetObjCClassDecl(MonoObject *self) { return Self<ASTContext>(self)->getObjCClassDecl(); }
void *AstContext_GetObjCProtocolDecl(MonoObject *self) { return Self<ASTContext>(self)->getObjCProtocolDecl(); }

// ---- Source locations ----

MPresumedLoc SourceManager_GetPresumedLocInternal(MonoObject *self, uint32_t loc) {
  PresumedLoc p = Self<SourceManager>(self)->getPresumedLoc(Loc(loc));
  if (p.isInvalid())
    return {nullptr, 0, 0, 0};
  return {p.getFilename(), p.getLine(), p.getColumn(), Raw(p.getIncludeLoc())};
}
uint32_t SourceManager_GetExpansionLocInternal(MonoObject *self, uint32_t loc) {
  return Raw(Self<SourceManager>(self)->getExpansionLoc(Loc(loc)));
}
MonoBoolean SourceManager_IsInSystemHeaderInternal(MonoObject *self, uint32_t loc) {
  return Self<SourceManager>(self)->isInSystemHeader(Loc(loc));
}
uint32_t SourceManager_GetFileOffsetInternal(MonoObject *self, uint32_t loc) {
  return Self<SourceManager>(self)->getFileOffset(Loc(loc));
}
int32_t SourceManager_GetMainFileID(MonoObject *self) { return RawFID(Self<SourceManager>(self)->getMainFileID()); }
uint32_t SourceManager_TranslateLineColInternal(MonoObject *self, int32_t fid, uint32_t line, uint32_t col) {
  return Raw(Self<SourceManager>(self)->translateLineCol(FID(fid), line, col));
}
MonoString *SourceManager_GetBufferInternal(MonoObject *self, int32_t fid) {
  bool invalid = false;
  llvm::StringRef data = Self<SourceManager>(self)->getBufferData(FID(fid), &invalid);
  return invalid ? nullptr : Str(data);
}
MonoString *SourceManager_GetBufferAtSourceLocation(MonoObject *self, int32_t fid, uint32_t loc) {
  SourceManager *sm = Self<SourceManager>(self);
  bool invalid = false;
  llvm::StringRef data = sm->getBufferData(FID(fid), &invalid);
  return invalid ? nullptr : Str(data.substr(sm->getFileOffset(Loc(loc))));
}

FullSourceLoc Full(MFullSourceLoc *self) { return FullSourceLoc(Loc(self->loc), *self->sm); }
int32_t FullSourceLoc_GetFileID(MFullSourceLoc *self) { return RawFID(Full(self).getFileID()); }
void FullSourceLoc_GetExpansionLoc(MFullSourceLoc *self, MFullSourceLoc *result) {
  *result = {Raw(Full(self).getExpansionLoc()), self->sm};
}
void FullSourceLoc_GetSpellingLoc(MFullSourceLoc *self, MFullSourceLoc *result) {
  *result = {Raw(Full(self).getSpellingLoc()), self->sm};
}
MonoBoolean FullSourceLoc_GetIsInSystemHeader(MFullSourceLoc *self) { return Full(self).isInSystemHeader(); }
void FullSourceLoc_DumpInternal(MFullSourceLoc *self) { Full(self).dump(); }

MonoString *PresumedLoc_GetFileName(MPresumedLoc *self) { return StrOrNull(self->filename); }


// ---- Numbers: llvm::APInt in the managed layout (bit width, then the word or a pointer to the
// words), returned through a hidden result pointer as Mono passes it for that layout ----

struct MAPInt { uint32_t bitWidth; uint32_t word[2]; uint32_t pad; };
struct MAPSInt { MAPInt apInt; MonoBoolean isUnsigned; };
struct MAPFloat { alignas(8) char bytes[32]; };
struct MArrayStorage { const void *data; size_t size; };

MAPInt ToManaged(const llvm::APInt &value) {
  MAPInt result = {value.getBitWidth(), {0, 0}, 0};
  if (value.getNumWords() == 1) {
    uint64_t word = value.getZExtValue();
    std::memcpy(result.word, &word, 8);
  } else {
    // Wide values keep their words for the life of the process, as the wrappers do.
    static std::mutex lock;
    static std::vector<std::unique_ptr<uint64_t[]>> words;
    std::lock_guard<std::mutex> guard(lock);
    words.emplace_back(new uint64_t[value.getNumWords()]);
    std::memcpy(words.back().get(), value.getRawData(), value.getNumWords() * 8);
    const uint64_t *pointer = words.back().get();
    std::memcpy(result.word, &pointer, 8);
  }
  return result;
}

llvm::APInt FromManaged(const MAPInt *self) {
  uint64_t word;
  std::memcpy(&word, self->word, 8);
  unsigned numWords = (self->bitWidth + 63) / 64;
  if (numWords <= 1)
    return llvm::APInt(self->bitWidth, word);
  return llvm::APInt(self->bitWidth, llvm::makeArrayRef(reinterpret_cast<const uint64_t *>(word), numWords));
}

MAPInt *ReturnAPInt(MAPInt *result, const llvm::APInt &value) {
  *result = ToManaged(value);
  return result;
}

uint64_t APInt_GetLimitedValueInternal(MAPInt *self, uint64_t limit) { return FromManaged(self).getLimitedValue(limit); }
uint64_t APInt_GetZExtValue(MAPInt *self) { return FromManaged(self).getZExtValue(); }
int64_t APInt_GetSExtValue(MAPInt *self) { return FromManaged(self).getSExtValue(); }
uint32_t APInt_GetActiveBits(MAPInt *self) { return FromManaged(self).getActiveBits(); }
uint32_t APInt_GetActiveWords(MAPInt *self) { return FromManaged(self).getActiveWords(); }
uint32_t APInt_GetBitWidth(MAPInt *self) { return self->bitWidth; }
uint32_t APInt_GetNumWords(MAPInt *self) { return FromManaged(self).getNumWords(); }

// The managed APFloat holds a live copy of Clang's value, made in place and never destroyed.
static_assert(sizeof(llvm::APFloat) <= sizeof(MAPFloat), "APFloat layout");
MAPFloat ToManaged(const llvm::APFloat &value) {
  MAPFloat result;
  new (result.bytes) llvm::APFloat(value);
  return result;
}
const llvm::APFloat &Float(MAPFloat *self) { return *reinterpret_cast<llvm::APFloat *>(self->bytes); }

const void *APFloat_GetIEEEhalf() { return &llvm::APFloat::IEEEhalf(); }
const void *APFloat_GetIEEEsingle() { return &llvm::APFloat::IEEEsingle(); }
const void *APFloat_GetIEEEdouble() { return &llvm::APFloat::IEEEdouble(); }
const void *APFloat_GetIEEEquad() { return &llvm::APFloat::IEEEquad(); }
const void *APFloat_GetPPCDoubleDouble() { return &llvm::APFloat::PPCDoubleDouble(); }
const void *APFloat_Getx87DoubleExtended() { return &llvm::APFloat::x87DoubleExtended(); }
const void *APFloat_GetBogus() { return &llvm::APFloat::Bogus(); }
const void *APFloat_GetSemantics(MAPFloat *self) { return &Float(self).getSemantics(); }
int APFloat_GetCategory(MAPFloat *self) { return Float(self).getCategory(); }
MonoString *APFloat_ToStringInternal(MAPFloat *self, uint32_t precision, uint32_t maxPadding) {
  llvm::SmallString<32> text;
  Float(self).toString(text, precision, maxPadding);
  return Str(text);
}
llvm::APFloat Converted(MAPFloat *self, const llvm::fltSemantics &semantics) {
  llvm::APFloat value = Float(self);
  bool losesInfo;
  value.convert(semantics, llvm::APFloat::rmNearestTiesToEven, &losesInfo);
  return value;
}
double APFloat_ConvertToDouble(MAPFloat *self) { return Converted(self, llvm::APFloat::IEEEdouble()).convertToDouble(); }
float APFloat_ConvertToFloat(MAPFloat *self) { return Converted(self, llvm::APFloat::IEEEsingle()).convertToFloat(); }
MAPInt *APFloat_BitcastToAPInt(MAPInt *result, MAPFloat *self) { return ReturnAPInt(result, Float(self).bitcastToAPInt()); }

// ---- Types ----

QualType QT(void *self) { return QualType::getFromOpaquePtr(*(void **)self); }
void *Opaque(QualType type) { return type.getAsOpaquePtr(); }

// Clang packs CVR in bits 0-2, unaligned in bit 3, GC in 4-5, lifetime in 6-8 and the address
// space from bit 9; the managed Qualifiers keeps CVR, then GC from bit 3, lifetime from bit 5 and
// the address space from bit 8.
uint32_t Repack(Qualifiers qualifiers) {
  uint64_t mask = qualifiers.getAsOpaqueValue();
  return (uint32_t)((mask & 7) | ((mask >> 4) & 3) << 3 | ((mask >> 6) & 7) << 5 | (mask >> 9) << 8);
}

void *QualType_GetCanonicalType(void *self) { return Opaque(QT(self).getCanonicalType()); }
const void *QualType_GetType(void *self) { return QT(self).getTypePtrOrNull(); }
uint32_t QualType_GetQualifiers(void *self) { return Repack(QT(self).getQualifiers()); }
uint32_t QualType_GetLocalQualifiers(void *self) { return Repack(QT(self).getLocalQualifiers()); }
MonoString *QualType_ToStringInternal(void *self) { return Str(QT(self).getAsString()); }
MonoString *QualType_ToStringWithPrintingPolicyFromASTContext(void *self, MonoObject *context) {
  return Str(QT(self).getAsString(Self<ASTContext>(context)->getPrintingPolicy()));
}

MonoString *Type_ToStringInternal(MonoObject *self) { return Str(QualType(Self<Type>(self), 0).getAsString()); }
MonoBoolean Type_GetNullabilityInternal(MonoObject *self, MonoObject *context, int *kind) {
  auto nullability = Self<Type>(self)->getNullability(*Self<ASTContext>(context));
  if (nullability)
    *kind = (int)*nullability;
  return nullability.hasValue();
}
MonoBoolean Type_GetCanHaveNullability(MonoObject *self) { return Self<Type>(self)->canHaveNullability(); }
const void *Type_GetUnqualifiedDesugaredType(MonoObject *self) {
  return Self<Type>(self)->getUnqualifiedDesugaredType();
}

#define TYPE_QT(Class, Name, Getter) \
  void *Class##_##Name(MonoObject *self) { return Opaque(Self<Class>(self)->Getter()); }
#define TYPE_PTR(Class, Name, Getter) \
  const void *Class##_##Name(MonoObject *self) { return Self<Class>(self)->Getter(); }
// Clang 14 wraps a constant expression in a ConstantExpr; the expression as written is inside.
const Expr *Written(const Expr *expr) {
  if (auto *constant = dyn_cast_or_null<ConstantExpr>(expr))
    return constant->getSubExpr();
  return expr;
}
#define TYPE_EXPR(Class, Name, Getter) \
  const void *Class##_##Name(MonoObject *self) { return Written(Self<Class>(self)->Getter()); }
#define TYPE_VAL(Class, Name, Getter, Result) \
  Result Class##_##Name(MonoObject *self) { return (Result)Self<Class>(self)->Getter(); }

TYPE_QT(AdjustedType, GetOriginalType, getOriginalType)
TYPE_QT(AdjustedType, GetAdjustedType, getAdjustedType)
TYPE_QT(DecayedType, GetDecayedType, getDecayedType)
TYPE_QT(DecayedType, GetPointeeType, getPointeeType)
TYPE_QT(ArrayType, GetElementType, getElementType)
MAPInt *ConstantArrayType_GetSize(MAPInt *result, MonoObject *self) {
  return ReturnAPInt(result, Self<ConstantArrayType>(self)->getSize());
}
TYPE_QT(PointerType, GetPointeeType, getPointeeType)
TYPE_QT(BlockPointerType, GetPointeeType, getPointeeType)
TYPE_QT(ParenType, GetInnerType, getInnerType)
TYPE_PTR(TagType, GetDecl, getDecl)
TYPE_PTR(EnumType, GetDecl, getDecl)
TYPE_PTR(RecordType, GetDecl, getDecl)
TYPE_PTR(TypedefType, GetDecl, getDecl)
TYPE_VAL(BuiltinType, GetKind, getKind, int)
TYPE_VAL(TypeWithKeyword, GetKeyword, getKeyword, int)
TYPE_QT(ElaboratedType, GetNamedType, getNamedType)
TYPE_PTR(ElaboratedType, GetQualifier, getQualifier)
TYPE_QT(ElaboratedType, Desugar, desugar)
TYPE_VAL(ElaboratedType, GetIsSugared, isSugared, MonoBoolean)
TYPE_QT(FunctionType, GetReturnType, getReturnType)
TYPE_VAL(FunctionType, GetCallingConvention, getCallConv, int)
TYPE_VAL(FunctionType, GetIsConst, isConst, MonoBoolean)
TYPE_VAL(FunctionType, GetIsVolatile, isVolatile, MonoBoolean)
TYPE_VAL(FunctionType, GetIsRestrict, isRestrict, MonoBoolean)
TYPE_VAL(FunctionProtoType, GetNumParams, getNumParams, uint32_t)
TYPE_VAL(FunctionProtoType, GetIsVariadic, isVariadic, MonoBoolean)
void FunctionProtoType_GetParameterTypes(MonoObject *self, Iter *it) {
  auto *type = Self<FunctionProtoType>(self);
  PtrArray(it, (void *const *)type->param_type_begin(), (void *const *)type->param_type_end());
}

// ---- Declarations ----

TYPE_QT(ValueDecl, GetType, getType)
TYPE_VAL(ValueDecl, GetIsWeak, isWeak, MonoBoolean)
TYPE_VAL(VarDecl, GetIsExternC, isExternC, MonoBoolean)
TYPE_QT(TypedefNameDecl, GetUnderlyingType, getUnderlyingType)
TYPE_QT(EnumDecl, GetIntegerType, getIntegerType)
TYPE_EXPR(EnumConstantDecl, GetInitExpr, getInitExpr)
MAPSInt EnumConstantDecl_GetInitVal(MonoObject *self) {
  const llvm::APSInt &value = Self<EnumConstantDecl>(self)->getInitVal();
  return {ToManaged(value), value.isUnsigned()};
}
TYPE_VAL(NamespaceDecl, GetIsInline, isInline, MonoBoolean)
TYPE_VAL(FunctionDecl, IsThisDeclarationADefinition, isThisDeclarationADefinition, MonoBoolean)
TYPE_VAL(FunctionDecl, GetIsVariadic, isVariadic, MonoBoolean)
TYPE_VAL(FunctionDecl, GetIsExternC, isExternC, MonoBoolean)
TYPE_VAL(FunctionDecl, GetIsDeleted, isDeleted, MonoBoolean)
TYPE_VAL(FunctionDecl, GetHasPrototype, hasPrototype, MonoBoolean)
TYPE_VAL(FunctionDecl, GetHasWrittenPrototype, hasWrittenPrototype, MonoBoolean)
TYPE_VAL(FunctionDecl, GetHasInheritedPrototype, hasInheritedPrototype, MonoBoolean)
TYPE_VAL(FunctionDecl, GetBuiltinId, getBuiltinID, uint32_t)
TYPE_VAL(FunctionDecl, GetLanguageLinkage, getLanguageLinkage, int)
TYPE_VAL(FunctionDecl, GetStorageClass, getStorageClass, int)
TYPE_QT(FunctionDecl, GetReturnType, getReturnType)
void FunctionDecl_GetParameters(MonoObject *self, Iter *it) {
  auto *function = Self<FunctionDecl>(self);
  PtrArray(it, function->param_begin(), function->param_end());
}

TYPE_VAL(NestedNameSpecifier, GetKind, getKind, int)
TYPE_PTR(NestedNameSpecifier, GetPrefix, getPrefix)
TYPE_PTR(NestedNameSpecifier, GetAsIdentifier, getAsIdentifier)
TYPE_PTR(NestedNameSpecifier, GetAsNamespace, getAsNamespace)
TYPE_PTR(NestedNameSpecifier, GetAsNamespaceAlias, getAsNamespaceAlias)
TYPE_PTR(NestedNameSpecifier, GetAsRecord, getAsRecordDecl)
TYPE_PTR(NestedNameSpecifier, GetAsType, getAsType)
TYPE_VAL(NestedNameSpecifier, GetIsDependent, isDependent, MonoBoolean)
TYPE_VAL(NestedNameSpecifier, GetIsInstantiationDependent, isInstantiationDependent, MonoBoolean)
TYPE_VAL(NestedNameSpecifier, GetContainsUnexpandedParameterPack, containsUnexpandedParameterPack, MonoBoolean)

// ---- Expressions ----

MAPInt *IntegerLiteral_GetValue(MAPInt *result, MonoObject *self) {
  return ReturnAPInt(result, Self<IntegerLiteral>(self)->getValue());
}
MAPFloat FloatingLiteral_GetValue(MonoObject *self) { return ToManaged(Self<FloatingLiteral>(self)->getValue()); }
TYPE_VAL(CharacterLiteral, GetKind, getKind, int)
TYPE_VAL(CharacterLiteral, GetValue, getValue, uint32_t)
TYPE_VAL(BinaryOperator, GetOpcode, getOpcode, int)
TYPE_EXPR(BinaryOperator, GetLHS, getLHS)
TYPE_EXPR(BinaryOperator, GetRHS, getRHS)
TYPE_EXPR(ParenExpr, GetSubExpr, getSubExpr)
TYPE_VAL(UnaryOperator, GetOpcode, getOpcode, int)
TYPE_EXPR(UnaryOperator, GetSubExpr, getSubExpr)
TYPE_VAL(CastExpr, GetCastKind, getCastKind, int)
TYPE_EXPR(CastExpr, GetSubExpr, getSubExpr)
TYPE_EXPR(CastExpr, GetSubExprAsWritten, getSubExprAsWritten)
TYPE_QT(ExplicitCastExpr, GetTypeAsWritten, getTypeAsWritten)
TYPE_PTR(DeclRefExpr, GetDecl, getDecl)
TYPE_VAL(UnaryExprOrTypeTraitExpr, GetKind, getKind, int)
TYPE_VAL(UnaryExprOrTypeTraitExpr, GetIsArgumentType, isArgumentType, MonoBoolean)
const void *UnaryExprOrTypeTraitExpr_GetArgumentExpr(MonoObject *self) {
  auto *expr = Self<UnaryExprOrTypeTraitExpr>(self);
  return expr->isArgumentType() ? nullptr : expr->getArgumentExpr();
}
void *UnaryExprOrTypeTraitExpr_GetArgumentType(MonoObject *self) {
  auto *expr = Self<UnaryExprOrTypeTraitExpr>(self);
  return expr->isArgumentType() ? Opaque(expr->getArgumentType()) : nullptr;
}
TYPE_QT(UnaryExprOrTypeTraitExpr, GetTypeOfArgument, getTypeOfArgument)

// ---- Objective-C ----

void *ObjCMethodDecl_GetSelector(MonoObject *self) { return Self<ObjCMethodDecl>(self)->getSelector().getAsOpaquePtr(); }
TYPE_QT(ObjCMethodDecl, GetReturnType, getReturnType)
TYPE_PTR(ObjCInterfaceDecl, GetSuperClass, getSuperClass)
void ObjCInterfaceDecl_GetProtocols(MonoObject *self, Iter *it) {
  auto *decl = Self<ObjCInterfaceDecl>(self);
  PtrArray(it, decl->protocol_begin(), decl->protocol_end());
}
TYPE_PTR(ObjCCategoryDecl, GetClassInterface, getClassInterface)
void ObjCCategoryDecl_GetProtocols(MonoObject *self, Iter *it) {
  auto *decl = Self<ObjCCategoryDecl>(self);
  PtrArray(it, decl->protocol_begin(), decl->protocol_end());
}
TYPE_VAL(ObjCProtocolDecl, GetIsDefinition, isThisDeclarationADefinition, MonoBoolean)
void ObjCProtocolDecl_GetProtocols(MonoObject *self, Iter *it) {
  auto *decl = Self<ObjCProtocolDecl>(self);
  PtrArray(it, decl->protocol_begin(), decl->protocol_end());
}
TYPE_QT(ObjCPropertyDecl, GetType, getType)
TYPE_VAL(ObjCPropertyDecl, GetPropertyAttributes, getPropertyAttributes, int)
TYPE_VAL(ObjCPropertyDecl, GetPropertyAttributesAsWritten, getPropertyAttributesAsWritten, int)
TYPE_VAL(ObjCPropertyDecl, GetSetterKind, getSetterKind, int)
TYPE_VAL(ObjCPropertyDecl, GetPropertyImplementation, getPropertyImplementation, int)
TYPE_PTR(ObjCPropertyDecl, GetGetterMethodDecl, getGetterMethodDecl)
TYPE_PTR(ObjCPropertyDecl, GetSetterMethodDecl, getSetterMethodDecl)

MArrayStorage TypeArgs(llvm::ArrayRef<QualType> args) { return {args.data(), args.size()}; }
TYPE_PTR(ObjCObjectPointerType, GetInterfaceDecl, getInterfaceDecl)
TYPE_PTR(ObjCObjectPointerType, GetInterfaceType, getInterfaceType)
TYPE_PTR(ObjCObjectPointerType, GetObjectType, getObjectType)
TYPE_QT(ObjCObjectPointerType, GetPointeeType, getPointeeType)
void ObjCObjectPointerType_GetProtocols(MonoObject *self, Iter *it) {
  auto *type = Self<ObjCObjectPointerType>(self);
  PtrArray(it, type->qual_begin(), type->qual_end());
}
MArrayStorage ObjCObjectPointerType_GetTypeArgs(MonoObject *self) { return TypeArgs(Self<ObjCObjectPointerType>(self)->getTypeArgs()); }
TYPE_QT(ObjCObjectType, GetBaseType, getBaseType)
TYPE_PTR(ObjCObjectType, GetInterface, getInterface)
TYPE_VAL(ObjCObjectType, GetNumProtocols, getNumProtocols, uint32_t)
void ObjCObjectType_GetProtocols(MonoObject *self, Iter *it) {
  auto *type = Self<ObjCObjectType>(self);
  PtrArray(it, type->qual_begin(), type->qual_end());
}
MArrayStorage ObjCObjectType_GetTypeArgs(MonoObject *self) { return TypeArgs(Self<ObjCObjectType>(self)->getTypeArgs()); }
void *ObjCObjectType_StripObjCKindOfTypeAndQuals(MonoObject *self, MonoObject *context) {
  return Opaque(Self<ObjCObjectType>(self)->stripObjCKindOfTypeAndQuals(*Self<ASTContext>(context)));
}

Selector Sel(void *self) { return Selector(*(uintptr_t *)self); }
uint32_t Selector_GetNumArgs(void *self) { return Sel(self).getNumArgs(); }
MonoString *Selector_GetNameForSlotInternal(void *self, uint32_t index) { return Str(Sel(self).getNameForSlot(index)); }

MonoString *AstContext_GetObjCEncodingInternal(MonoObject *self, MonoObject *method, MonoBoolean extended) {
  return Str(Self<ASTContext>(self)->getObjCEncodingForMethodDecl(Self<ObjCMethodDecl>(method), extended));
}

// ---- Attributes ----

MonoString *Attr_ToStringInternal(MonoObject *self, MonoObject *context) {
  std::string text;
  llvm::raw_string_ostream stream(text);
  Self<Attr>(self)->printPretty(stream, Self<ASTContext>(context)->getPrintingPolicy());
  return Str(stream.str());
}
TYPE_VAL(ObjCMethodFamilyAttr, GetFamily, getFamily, int)
MonoString *ObjCRuntimeNameAttr_GetMetadataName(MonoObject *self) { return Str(Self<ObjCRuntimeNameAttr>(self)->getMetadataName()); }

// VersionTuple crosses as its own two words, which is the managed struct's layout.
struct MVersion { uint64_t words[2]; };
static_assert(sizeof(llvm::VersionTuple) == sizeof(MVersion), "VersionTuple layout");
MVersion ToManaged(const llvm::VersionTuple &version) {
  MVersion result;
  std::memcpy(&result, &version, sizeof result);
  return result;
}
llvm::VersionTuple Version(const MVersion &version) {
  llvm::VersionTuple result;
  std::memcpy((void *)&result, &version, sizeof result);
  return result;
}

TYPE_PTR(AvailabilityAttr, GetPlatform, getPlatform)
MVersion AvailabilityAttr_GetIntroduced(MonoObject *self) { return ToManaged(Self<AvailabilityAttr>(self)->getIntroduced()); }
MVersion AvailabilityAttr_GetDeprecated(MonoObject *self) { return ToManaged(Self<AvailabilityAttr>(self)->getDeprecated()); }
MVersion AvailabilityAttr_GetObsoleted(MonoObject *self) { return ToManaged(Self<AvailabilityAttr>(self)->getObsoleted()); }
TYPE_VAL(AvailabilityAttr, GetUnavailable, getUnavailable, MonoBoolean)
MonoString *AvailabilityAttr_GetMessage(MonoObject *self) { return Str(Self<AvailabilityAttr>(self)->getMessage()); }

MonoBoolean VersionTuple_GetIsEmpty(MVersion *self) { return Version(*self).empty(); }
uint32_t VersionTuple_GetMajor(MVersion *self) { return Version(*self).getMajor(); }
MonoBoolean Component(llvm::Optional<unsigned> component, uint32_t *value) {
  *value = component.getValueOr(0);
  return component.hasValue();
}
MonoBoolean VersionTuple_GetMinor(MVersion *self, uint32_t *value) { return Component(Version(*self).getMinor(), value); }
MonoBoolean VersionTuple_GetSubminor(MVersion *self, uint32_t *value) { return Component(Version(*self).getSubminor(), value); }
MonoBoolean VersionTuple_GetBuild(MVersion *self, uint32_t *value) { return Component(Version(*self).getBuild(), value); }
MonoString *VersionTuple_ToStringInternal(MVersion *self) { return Str(Version(*self).getAsString()); }
MonoBoolean VersionTuple_TryParseInternal(MonoString *text, MVersion *result) {
  llvm::VersionTuple version;
  // tryParse reports failure with true.
  if (version.tryParse(Utf8(text)))
    return false;
  *result = ToManaged(version);
  return true;
}
MonoBoolean VersionTuple_EqualityInternal(MVersion x, MVersion y) { return Version(x) == Version(y); }
MonoBoolean VersionTuple_InequalityInternal(MVersion x, MVersion y) { return Version(x) != Version(y); }
MonoBoolean VersionTuple_LessThanInternal(MVersion x, MVersion y) { return Version(x) < Version(y); }
MonoBoolean VersionTuple_GreaterThanInternal(MVersion x, MVersion y) { return Version(x) > Version(y); }
MonoBoolean VersionTuple_LessThanOrEqualInternal(MVersion x, MVersion y) { return Version(x) <= Version(y); }
MonoBoolean VersionTuple_GreaterThanOrEqualInternal(MVersion x, MVersion y) { return Version(x) >= Version(y); }

// ---- Identifiers and modules ----

TYPE_VAL(IdentifierInfo, GetTokenID, getTokenID, int)
TYPE_VAL(IdentifierInfo, GetPPKeywordID, getPPKeywordID, int)
TYPE_VAL(IdentifierInfo, GetObjCKeywordID, getObjCKeywordID, int)
MonoString *IdentifierInfo_GetName(MonoObject *self) { return Str(Self<IdentifierInfo>(self)->getName()); }

TYPE_VAL(Module, GetIsAvailable, isAvailable, MonoBoolean)
TYPE_VAL(Module, GetIsSubmodule, isSubModule, MonoBoolean)
TYPE_VAL(Module, GetIsPartOfFramework, isPartOfFramework, MonoBoolean)
TYPE_VAL(Module, GetIsSubFramework, isSubFramework, MonoBoolean)
TYPE_PTR(Module, GetTopLevelModule, getTopLevelModule)
MonoString *Module_GetName(MonoObject *self) { return Str(Self<Module>(self)->Name); }
MonoString *Module_GetFullModuleName(MonoObject *self) { return Str(Self<Module>(self)->getFullModuleName()); }
void *Module_GetParent(MonoObject *self) { return Self<Module>(self)->Parent; }
void Module_GetSubModules(MonoObject *self, Iter *it) {
  auto *module = Self<Module>(self);
  auto begin = module->submodule_begin(), end = module->submodule_end();
  if (begin != end)
    PtrArray(it, &*begin, &*begin + (end - begin));
}

struct Registration { const char *name; const void *method; };

const Registration registrations[] = {
#define REG(Namespace, Class, Method) {Namespace "." #Class "::" #Method, (void *)Class##_##Method}
    REG("Clang", Driver, RunInternal),
    REG("Clang.Ast", AstReader, LoadInternal),
    REG("Clang.Ast", Decl, GetKind),
    REG("Clang.Ast", Type, GetTypeClass),
    REG("Clang.Ast", Stmt, GetStmtClass),
    REG("Clang.Ast", Attr, GetKind),
    REG("Clang.Ast", Decl, GetTranslationUnitDecl), REG("Clang.Ast", Decl, GetLocation), REG("Clang.Ast", Decl, GetSourceRange),
    REG("Clang.Ast", Decl, GetFullSourceLoc), REG("Clang.Ast", Decl, GetOwningModule), REG("Clang.Ast", Decl, GetAttrs),
    REG("Clang.Ast", Decl, DeclContext_GetParent), REG("Clang.Ast", Decl, DeclContext_GetDecls),
    REG("Clang.Ast", NamedDecl, GetName),
    REG("Clang.Ast", TranslationUnitDecl, GetAstContext),
    REG("Clang.Ast", AstContext, GetSourceManager), REG("Clang.Ast", AstContext, GetTranslationUnitDecl),
    REG("Clang.Ast", AstContext, GetObjCInstanceType), REG("Clang.Ast", AstContext, GetObjCNSStringType),
    REG("Clang.Ast", AstContext, GetIntPtrType), REG("Clang.Ast", AstContext, GetUIntPtrType), REG("Clang.Ast", AstContext, GetPointerDiffType),
    REG("Clang.Ast", AstContext, GetSizeType), REG("Clang.Ast", AstContext, GetProcessIDType), REG("Clang.Ast", AstContext, GetIntMaxType),
    REG("Clang.Ast", AstContext, GetUIntMaxType), REG("Clang.Ast", AstContext, GetWideCharType), REG("Clang.Ast", AstContext, GetObjCIdDecl),
    REG("Clang.Ast", AstContext, GetObjCSelDecl), REG("Clang.Ast", AstContext, GetObjCClassDecl), REG("Clang.Ast", AstContext, GetObjCProtocolDecl),
    REG("Clang", SourceManager, GetPresumedLocInternal), REG("Clang", SourceManager, GetExpansionLocInternal), REG("Clang", SourceManager, IsInSystemHeaderInternal),
    REG("Clang", SourceManager, GetFileOffsetInternal), REG("Clang", SourceManager, GetMainFileID), REG("Clang", SourceManager, TranslateLineColInternal),
    REG("Clang", SourceManager, GetBufferInternal), REG("Clang", SourceManager, GetBufferAtSourceLocation),
    REG("Clang", FullSourceLoc, GetFileID), REG("Clang", FullSourceLoc, GetExpansionLoc), REG("Clang", FullSourceLoc, GetSpellingLoc),
    REG("Clang", FullSourceLoc, GetIsInSystemHeader), REG("Clang", FullSourceLoc, DumpInternal),
    REG("Clang", PresumedLoc, GetFileName),
    REG("Llvm", APInt, GetLimitedValueInternal), REG("Llvm", APInt, GetZExtValue), REG("Llvm", APInt, GetSExtValue),
    REG("Llvm", APInt, GetActiveBits), REG("Llvm", APInt, GetActiveWords), REG("Llvm", APInt, GetBitWidth),
    REG("Llvm", APInt, GetNumWords),
    REG("Llvm", APFloat, GetIEEEhalf), REG("Llvm", APFloat, GetIEEEsingle), REG("Llvm", APFloat, GetIEEEdouble),
    REG("Llvm", APFloat, GetIEEEquad), REG("Llvm", APFloat, GetPPCDoubleDouble),
    REG("Llvm", APFloat, Getx87DoubleExtended), REG("Llvm", APFloat, GetBogus), REG("Llvm", APFloat, GetSemantics),
    REG("Llvm", APFloat, GetCategory), REG("Llvm", APFloat, ToStringInternal), REG("Llvm", APFloat, ConvertToDouble),
    REG("Llvm", APFloat, ConvertToFloat), REG("Llvm", APFloat, BitcastToAPInt),
    REG("Clang.Ast", QualType, GetCanonicalType), REG("Clang.Ast", QualType, GetType),
    REG("Clang.Ast", QualType, GetQualifiers), REG("Clang.Ast", QualType, GetLocalQualifiers),
    REG("Clang.Ast", QualType, ToStringInternal),
    REG("Clang.Ast", QualType, ToStringWithPrintingPolicyFromASTContext),
    REG("Clang.Ast", Type, ToStringInternal), REG("Clang.Ast", Type, GetNullabilityInternal),
    REG("Clang.Ast", Type, GetCanHaveNullability), REG("Clang.Ast", Type, GetUnqualifiedDesugaredType),
    REG("Clang.Ast", AdjustedType, GetOriginalType), REG("Clang.Ast", AdjustedType, GetAdjustedType),
    REG("Clang.Ast", DecayedType, GetDecayedType), REG("Clang.Ast", DecayedType, GetPointeeType),
    REG("Clang.Ast", ArrayType, GetElementType), REG("Clang.Ast", ConstantArrayType, GetSize),
    REG("Clang.Ast", PointerType, GetPointeeType), REG("Clang.Ast", BlockPointerType, GetPointeeType),
    REG("Clang.Ast", ParenType, GetInnerType), REG("Clang.Ast", TagType, GetDecl), REG("Clang.Ast", EnumType, GetDecl),
    REG("Clang.Ast", RecordType, GetDecl), REG("Clang.Ast", TypedefType, GetDecl), REG("Clang.Ast", BuiltinType, GetKind),
    REG("Clang.Ast", TypeWithKeyword, GetKeyword), REG("Clang.Ast", ElaboratedType, GetNamedType),
    REG("Clang.Ast", ElaboratedType, GetQualifier), REG("Clang.Ast", ElaboratedType, Desugar),
    REG("Clang.Ast", ElaboratedType, GetIsSugared), REG("Clang.Ast", FunctionType, GetReturnType),
    REG("Clang.Ast", FunctionType, GetCallingConvention), REG("Clang.Ast", FunctionType, GetIsConst),
    REG("Clang.Ast", FunctionType, GetIsVolatile), REG("Clang.Ast", FunctionType, GetIsRestrict),
    REG("Clang.Ast", FunctionProtoType, GetNumParams), REG("Clang.Ast", FunctionProtoType, GetIsVariadic),
    REG("Clang.Ast", FunctionProtoType, GetParameterTypes),
    REG("Clang.Ast", ValueDecl, GetType), REG("Clang.Ast", ValueDecl, GetIsWeak), REG("Clang.Ast", VarDecl, GetIsExternC),
    REG("Clang.Ast", TypedefNameDecl, GetUnderlyingType), REG("Clang.Ast", EnumDecl, GetIntegerType),
    REG("Clang.Ast", EnumConstantDecl, GetInitExpr), REG("Clang.Ast", EnumConstantDecl, GetInitVal),
    REG("Clang.Ast", NamespaceDecl, GetIsInline),
    REG("Clang.Ast", FunctionDecl, IsThisDeclarationADefinition), REG("Clang.Ast", FunctionDecl, GetIsVariadic),
    REG("Clang.Ast", FunctionDecl, GetIsExternC), REG("Clang.Ast", FunctionDecl, GetIsDeleted),
    REG("Clang.Ast", FunctionDecl, GetHasPrototype), REG("Clang.Ast", FunctionDecl, GetHasWrittenPrototype),
    REG("Clang.Ast", FunctionDecl, GetHasInheritedPrototype), REG("Clang.Ast", FunctionDecl, GetBuiltinId),
    REG("Clang.Ast", FunctionDecl, GetLanguageLinkage), REG("Clang.Ast", FunctionDecl, GetStorageClass),
    REG("Clang.Ast", FunctionDecl, GetReturnType), REG("Clang.Ast", FunctionDecl, GetParameters),
    REG("Clang.Ast", NestedNameSpecifier, GetKind), REG("Clang.Ast", NestedNameSpecifier, GetPrefix),
    REG("Clang.Ast", NestedNameSpecifier, GetAsIdentifier), REG("Clang.Ast", NestedNameSpecifier, GetAsNamespace),
    REG("Clang.Ast", NestedNameSpecifier, GetAsNamespaceAlias), REG("Clang.Ast", NestedNameSpecifier, GetAsRecord),
    REG("Clang.Ast", NestedNameSpecifier, GetAsType), REG("Clang.Ast", NestedNameSpecifier, GetIsDependent),
    REG("Clang.Ast", NestedNameSpecifier, GetIsInstantiationDependent),
    REG("Clang.Ast", NestedNameSpecifier, GetContainsUnexpandedParameterPack),
    REG("Clang.Ast", IntegerLiteral, GetValue), REG("Clang.Ast", FloatingLiteral, GetValue),
    REG("Clang.Ast", CharacterLiteral, GetKind), REG("Clang.Ast", CharacterLiteral, GetValue),
    REG("Clang.Ast", BinaryOperator, GetOpcode), REG("Clang.Ast", BinaryOperator, GetLHS),
    REG("Clang.Ast", BinaryOperator, GetRHS), REG("Clang.Ast", ParenExpr, GetSubExpr),
    REG("Clang.Ast", UnaryOperator, GetOpcode), REG("Clang.Ast", UnaryOperator, GetSubExpr),
    REG("Clang.Ast", CastExpr, GetCastKind), REG("Clang.Ast", CastExpr, GetSubExpr),
    REG("Clang.Ast", CastExpr, GetSubExprAsWritten), REG("Clang.Ast", ExplicitCastExpr, GetTypeAsWritten),
    REG("Clang.Ast", DeclRefExpr, GetDecl), REG("Clang.Ast", UnaryExprOrTypeTraitExpr, GetKind),
    REG("Clang.Ast", UnaryExprOrTypeTraitExpr, GetIsArgumentType),
    REG("Clang.Ast", UnaryExprOrTypeTraitExpr, GetArgumentExpr),
    REG("Clang.Ast", UnaryExprOrTypeTraitExpr, GetArgumentType),
    REG("Clang.Ast", UnaryExprOrTypeTraitExpr, GetTypeOfArgument),
    REG("Clang.Ast", ObjCMethodDecl, GetSelector), REG("Clang.Ast", ObjCMethodDecl, GetReturnType),
    REG("Clang.Ast", ObjCInterfaceDecl, GetSuperClass), REG("Clang.Ast", ObjCInterfaceDecl, GetProtocols),
    REG("Clang.Ast", ObjCCategoryDecl, GetClassInterface), REG("Clang.Ast", ObjCCategoryDecl, GetProtocols),
    REG("Clang.Ast", ObjCProtocolDecl, GetIsDefinition), REG("Clang.Ast", ObjCProtocolDecl, GetProtocols),
    REG("Clang.Ast", ObjCPropertyDecl, GetType), REG("Clang.Ast", ObjCPropertyDecl, GetPropertyAttributes), REG("Clang.Ast", ObjCPropertyDecl, GetPropertyAttributesAsWritten), REG("Clang.Ast", ObjCPropertyDecl, GetSetterKind), REG("Clang.Ast", ObjCPropertyDecl, GetPropertyImplementation), REG("Clang.Ast", ObjCPropertyDecl, GetGetterMethodDecl), REG("Clang.Ast", ObjCPropertyDecl, GetSetterMethodDecl),
    REG("Clang.Ast", ObjCObjectPointerType, GetInterfaceDecl), REG("Clang.Ast", ObjCObjectPointerType, GetInterfaceType), REG("Clang.Ast", ObjCObjectPointerType, GetObjectType), REG("Clang.Ast", ObjCObjectPointerType, GetPointeeType), REG("Clang.Ast", ObjCObjectPointerType, GetProtocols), REG("Clang.Ast", ObjCObjectPointerType, GetTypeArgs),
    REG("Clang.Ast", ObjCObjectType, GetBaseType), REG("Clang.Ast", ObjCObjectType, GetInterface), REG("Clang.Ast", ObjCObjectType, GetNumProtocols), REG("Clang.Ast", ObjCObjectType, GetProtocols), REG("Clang.Ast", ObjCObjectType, GetTypeArgs), REG("Clang.Ast", ObjCObjectType, StripObjCKindOfTypeAndQuals),
    REG("Clang.Ast", Selector, GetNumArgs), REG("Clang.Ast", Selector, GetNameForSlotInternal),
    REG("Clang.Ast", AstContext, GetObjCEncodingInternal),
    REG("Clang.Ast", Attr, ToStringInternal),
    REG("Clang.Ast", ObjCMethodFamilyAttr, GetFamily),
    REG("Clang.Ast", ObjCRuntimeNameAttr, GetMetadataName),
    REG("Clang.Ast", AvailabilityAttr, GetPlatform), REG("Clang.Ast", AvailabilityAttr, GetIntroduced), REG("Clang.Ast", AvailabilityAttr, GetDeprecated), REG("Clang.Ast", AvailabilityAttr, GetObsoleted), REG("Clang.Ast", AvailabilityAttr, GetUnavailable), REG("Clang.Ast", AvailabilityAttr, GetMessage),
    REG("Clang.Ast", Module, GetIsAvailable), REG("Clang.Ast", Module, GetIsSubmodule), REG("Clang.Ast", Module, GetIsPartOfFramework), REG("Clang.Ast", Module, GetIsSubFramework), REG("Clang.Ast", Module, GetTopLevelModule), REG("Clang.Ast", Module, GetName), REG("Clang.Ast", Module, GetFullModuleName), REG("Clang.Ast", Module, GetParent), REG("Clang.Ast", Module, GetSubModules),
    REG("Clang", VersionTuple, GetIsEmpty), REG("Clang", VersionTuple, GetMajor), REG("Clang", VersionTuple, GetMinor), REG("Clang", VersionTuple, GetSubminor), REG("Clang", VersionTuple, GetBuild), REG("Clang", VersionTuple, ToStringInternal), REG("Clang", VersionTuple, TryParseInternal), REG("Clang", VersionTuple, EqualityInternal), REG("Clang", VersionTuple, InequalityInternal), REG("Clang", VersionTuple, LessThanInternal), REG("Clang", VersionTuple, GreaterThanInternal), REG("Clang", VersionTuple, LessThanOrEqualInternal), REG("Clang", VersionTuple, GreaterThanOrEqualInternal),
    REG("Clang", IdentifierInfo, GetTokenID), REG("Clang", IdentifierInfo, GetPPKeywordID), REG("Clang", IdentifierInfo, GetObjCKeywordID), REG("Clang", IdentifierInfo, GetName),
};

} // namespace

extern "C" __attribute__((visibility("default"))) void libclang_mono_register_icalls() {
  for (const auto &registration : registrations)
    mono_add_internal_call(registration.name, registration.method);
}
