using UnityEngine;

using System.Collections.Generic;
using System.Xml.XPath;



// 유틸리티 클래스
public static partial class Library_SpriteStudio
{
	/* ----------------------------------------------- Enum & List */
	// オプション系Enum定義
	// 선언되어 있는 순서가 번호가 된다(0 시작)
	public enum KindFormat
	{
		/// <summary>
		/// Values follow declaration order from zero, so inserting a member shifts every later
		/// number and breaks stored data that holds them.
		/// </summary>
		PLAIN = 0,															// 애니메이션 기존 로드(JSON PickUp)
		FIX,																// 애니메이션 고속 로드
	}

	// 충돌판정 알고리즘
	public enum KindCollision
	{
		NON	= 0,															// 충돌 판정무(판정 어트리뷰트 불필요)
		/// <summary>
		/// Square checks handle rotation and finish with an AABB test, so they cost more than AABB.
		/// </summary>
		SQUARE,																// 정방형(회전 대응으로 최후 판정에 AABB와 대조함, 판정 속도는 AABD보다 느림)
		AABB,																// 축 평행 사각형(회전은 미대응, 판정 속도 우선)
		CIRCLE,																// 원
		CIRCLE_SCALEMINIMUM,													// 오브젝트의 Scale 의존 원, 폭이 짧은 쪽에서 원
		CIRCLE_SCALEMAXIMUM,												// 오브젝트의 Scale 의존 원, 폭이 긴 쪽에서 원
	}

	// 색 블렌드 대상의 색과 기준 색의 Key가 일치하지 않는 경우 강제 정점 컬러의 적용 방법
	public enum KindColorBound
	{
		NON	= 0,															// 적용하지 않음
		OVERALL,															// 대상 전체
		VERTEX,																// 일치하지 않는 정점만 적용
	}

	// 「대상 측 색과 기준 측 색을 선언된 수식에 따라 블렌드 해 색을 결정한다」때의 수식
	public enum KindColorOperation
	{
		NON	= 0,															// 블렌드 연산 불필요
		MIX,																// 혼합
		ADD,																// 가산
		SUB,																// 감산
		MUL,																// 승산
		TERMINATOR,															// 종단 식별자
	}

	// 색 라벨
	public enum KindColorLabel
	{
		NON	= 0,															// 적용하지 않음
		RED,																// 레드
		ORANGE,																// 오렌지.
		YELLOW,																// 옐로우
		GREEN,																// 그린
		BLUE,																// 블루.
		VIOLET,																// 바이올렛.
		GRAY,																// 그레이.
	}

	// 연산시 어떻게 RGBA를 적용할지
	public enum KindColorOperationEffect
	{
		NON	= 0,															// 연산 없음
		MIX,																// 혼합
		ADD,																// 가산
		ADD2,																// 가산2
		/// <summary>
		/// Aliases ADD2 so range checks can stop at the last real kind, while TERMINATOR stays one
		/// past it as the count.
		/// </summary>
		TERMINATOR_KIND = ADD2,												// 종단 식별자(종류)
		TERMINATOR,															// 종단 식별자
	}

	// 텍스쳐 필터설정
	public enum KindFilterTexture
	{
		NEAREST = 0,														// 텍스처 필터상 NEAREST
		LINEAR,																// 텍스처 필터상 LINEAR
	}

	// 파츠의 종류
	public enum KindParts
	{
		/// <summary>
		/// Minus one marks no part, keeping ROOT at zero so the remaining kinds index from zero.
		/// </summary>
		NON = -1,															// 무효값
		ROOT = 0,															// 루트 파츠
		NULL,																// Null 파츠
		NORMAL_TRIANGLE2,													// 폴리곤 파츠( 2삼각형)
		NORMAL_TRIANGLE4,													// 폴리곤 파츠( 4삼각형)
		INSTANCE,															// 인스턴스 파츠
		EFFECT,																// 이펙트 파츠
		NORMAL,																// 노멀 파츠
		/// <summary>
		/// Aliases NORMAL, so TERMINATOR is the last valid kind and not a count; loops over kinds
		/// must include it.
		/// </summary>
		TERMINATOR = NORMAL,												// 종단 식별자
	}

	// 이펙트 파츠의 종류
	public enum KindPartsEffect
	{
		NON = -1,															// 무효값
		ROOT = 0,															// 이펙트 파츠의 루트
		EMITTER,															// 이미터
		PARTICLE,															// 파티클
		TERMINATOR,															// 종단 식별자
	}

	// 정점 번호
	public enum KindVertexNo
	{
		LU = 0,																// LeftUp( 左 上)
		RU,																	// RightUp( 右 上)
		RD,																	// RightDown( 右 下)
		LD,																	// LeftDown( 左 下)
		C,																	// Center( 中心)
		/// <summary>
		/// Count of corner vertices for a four-triangle quad, equal to C, so the centre is
		/// excluded.
		/// </summary>
		TERMINATOR4,														// 종단 식별자(정점 4)
		/// <summary>
		/// Equals C, giving 4 vertices for the two-triangle quad, which has no centre vertex.
		/// </summary>
		TERMINATOR2 = C,													// 종단 식별자(정점 2)
	}

	// 텍스쳐 랩핑
	public enum KindWrapTexture
	{
		CLAMP = 0,															// 텍스쳐 랩핑(클램프)
		REPEAT,																// 텍스쳐 랩핑(리피트)
		MIRROR,																// 텍스쳐 랩핑(미러)
	}

	// Curve계의 보간지정
	public enum KindInterpolation
	{
		NON	= 0,															// 보간 없음
		LINEAR,																// 선형 보간
		HERMITE,															// 3차 Hermite 보간
		BEZIER,																// 3차 베지어 보간
		ACCELERATE,															// 가속 보간
		DECELERATE,															// 감속 보간
	}

	// 예약 라벨
	public enum KindLabelAnimationReserved
	{
		START = 0,															// 시작 라벨
		END,																// 종료 라벨
		TERMINATOR,															// 종단 식별자
		/// <summary>
		/// Offset added to reserved label indices so they cannot collide with ordinary label
		/// indices below it.
		/// </summary>
		INDEX_RESERVED = 0x10000000,										// 예약 라벨 인덱스 오프셋
	}
	/* ----------------------------------------------- Enum & List */

	/* ------------------------------------------------ Delegate */
	// Userdata 획득시 실행되는 콜백
	public delegate void FunctionCallBackUserData
	(
		Script_SpriteStudio_Root InstanceRoot,								// 대상이 되는 Root
		string PartsName,													// 대상이 되는 파츠의 이름
		int PartsID,														// 대상이 되는 파츠의 ID
		int AnimationNo,													// 재생중인 애니메이션의 NO
		int FrameNoDecode,													// 재생중인 프레임 No.
		int FrameNoKeyData,													// 키 프레임 No.
		Library_SpriteStudio.Data.AttributeUserData Data,					// Userdata 데이터
		bool FlagWayBack													// 재생 방향
	);
	/* ------------------------------------------------ Delegate */
}
